/*
 * Turns a packet of dummy users into ranking entries. Build reads the car, name, score and image
 * for each index and passes them to a new EventDummyUserData, which fills three RankData records
 * from them.
 */
using System.Collections.Generic;

public class EventDummyUserDataBase : EventDataBaseBase
{
	////////////////////////////////////////////////////////////
	public void Build(NetRecive.DummyUserList dummyUserListPacket)
	{
		// A null list leaves the container unchanged; a non-null list is appended, so calling
		// Build twice keeps the first batch as well.
		if (dummyUserListPacket.dummyUserList == null)
		{
			return;
		}

		for (int i = 0; i < dummyUserListPacket.dummyUserList.Length; ++i)
		{
			// 차량
			int carIndex = dummyUserListPacket.GetCarIndex(i);
			// 이름
			string name = dummyUserListPacket.GetName(i);
			// 점수
			int score = dummyUserListPacket.GetScore(i);
			// 이미지
			string imageUrl = dummyUserListPacket.GetImageUrl(i);

			EventDummyUserData userData = new EventDummyUserData();
			userData.Init(carIndex, name, score, imageUrl);
			m_DataContainer.Add(userData);
		}
	}

	public List<EventDummyUserData> GetContainer()
	{
		return m_DataContainer;
	}

	////////////////////////////////////////////////////////////
	protected List<EventDummyUserData> m_DataContainer = new List<EventDummyUserData>();

	////////////////////////////////////////////////////////////
}

public class EventDummyUserData
{
	////////////////////////////////////////////////////////////
	public void Init(
		int carIndex,
		string userName,
		int score,
		string imageUrl)
	{
		// Only the car, score, name and image come from the packet; the other fields get the same
		// fixed values for every dummy user.
		m_DriveData = new CRSystem.RankData();
		m_DriveData.userId = "0";
		m_DriveData.carNo = carIndex;
		m_DriveData.accountSeq = 0;
		m_DriveData.canPresent = false;
		m_DriveData.messagageBlock = true;
		m_DriveData.isMe = false;
		m_DriveData.score = score;
		m_DriveData.nickname = userName;
		m_DriveData.imageUrl = imageUrl;
		m_DriveData.isDormancy = false;

		m_HurdleData = new CRSystem.RankData();
		// The score is set after CloneSelf, so the hurdle record ends at 0 whatever was copied;
		// for a score of 500 the drive, hurdle and total records hold 500, 0 and 500.
		m_HurdleData.CloneSelf(m_DriveData);
		m_HurdleData.score = 0;

		m_TotalData = new CRSystem.RankData();
		m_TotalData.CloneSelf(m_DriveData);
	}

	public CRSystem.RankData driveData
	{
		get { return m_DriveData; }
	}

	public CRSystem.RankData hurdleData
	{
		get { return m_HurdleData; }
	}

	public CRSystem.RankData totalData
	{
		get { return m_TotalData; }
	}

	////////////////////////////////////////////////////////////
	protected CRSystem.RankData m_DriveData;
	protected CRSystem.RankData m_HurdleData;
	protected CRSystem.RankData m_TotalData;

	////////////////////////////////////////////////////////////
}
