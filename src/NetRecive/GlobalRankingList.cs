/*
 * Reads the members of the player's ranking group from the response to the
 * NetQuery.GlobalRankingList request. Each Get method checks its index against groupList with
 * validIndex, then reads one field of that element keyed by the eType member's name. Nick name and
 * picture URL are decrypted with the cryptoKey and initialVector that Login.SetLoginInfo stored in
 * HTTP.instance, so that has to have run first. The lower-case methods and the later members are
 * other names for these values.
 */
using UnityEngine;


namespace NetRecive
{
	public class GlobalRankingList : NetReciveData
	{
		public enum eType
		{
			groupList,					// JSONArray
			channelUserId,				// String
			nickName,					// String
			pictureUrl,					// String
			carNo,						// int
			carClass,					// String
			score,						// int
			useSkillList,				// JSONArray
			isProfileDisplayAgreement,	// boolean
			Count,
		}

		public JSONObject[] groupList
		{
			get
			{
				return jsonData.GetJSONArray(eType.groupList.ToString());
			}
		}

		public string GetChannelUserId(int index)
		{
			if (!validIndex(index))
			{
				return string.Empty;
			}

			return groupList[index].GetString(eType.channelUserId.ToString());
		}

		/// <summary>
		/// The nick name comes encrypted and is decrypted with the session's AES key and IV on every
		/// call. Cache the result if it is read often.
		/// </summary>
		public string GetNickName(int index)
		{
			if (!validIndex(index))
			{
				return string.Empty;
			}

			string str = groupList[index].GetString(eType.nickName.ToString());
			Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
			return aes.Decrypt(str);
		}

		public string GetPictureUrl(int index)
		{
			if (!validIndex(index))
			{
				return string.Empty;
			}

			// Decrypted the same way as the nick name, with a new Aes built from HTTP.instance on
			// each call.
			string str = groupList[index].GetString(eType.pictureUrl.ToString());
			Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
			return aes.Decrypt(str);
		}

		public int GetCarNo(int index)
		{
			if (!validIndex(index))
			{
				return -1;
			}

			// Shifts the server's car number down by one, so a stored 1 comes back as 0 and a
			// stored 5 as 4.
			return groupList [index].GetInt (eType.carNo.ToString ()) - 1;
		}

		public string GetCarClass(int index)
		{
			if (!validIndex(index))
			{
				return string.Empty;
			}

			return groupList[index].GetString(eType.carClass.ToString());
		}

		public int GetScore(int index)
		{
			if (!validIndex(index))
			{
				// A bad index gives 0 here, not -1 as in GetCarNo.
				return 0;
			}

			return groupList[index].GetInt(eType.score.ToString());
		}

		public string GetUseSkillList(int index)
		{
			if (!validIndex(index))
			{
				return string.Empty;
			}

			return groupList[index].GetString(eType.useSkillList.ToString());
		}

		public bool GetIsProfileDisplayAgreement(int index)
		{
			if (!validIndex(index))
			{
				// An out-of-range index reads as agreed (true), unlike GetIsAgree and
				// GetIsDiscount, which fall back to false.
				return true;
			}

			return groupList[index].GetBoolean(eType.isProfileDisplayAgreement.ToString());
		}


		/// <summary>
		/// Fails only for an index at or past groupList.Length, and logs a warning when it does.
		/// </summary>
		protected bool validIndex(int index)
		{
			if (groupList.Length <= index)
			{
				Debug.LogWarning("invelid index");
				return false;
			}

			return true;
		}

		public string channelUserId(int index) {

			string temp = GetChannelUserId (index);

			return temp;
		}
		public string nickName(int index) {

			string temp = GetNickName (index);

			return temp;
		}
		public string pictureUrl(int index) {

			string temp = GetPictureUrl (index);

			return temp;
		}
		public string carClass(int index) {
			
			string temp = GetCarClass (index);

			return temp;
		}
		public string useSkillList(int index) {
			
			string temp = GetUseSkillList (index);

			return temp;

		}
		public JSONObject[] rankingUsers { get { return groupList; } }
		public string GetUserID(int index) { return GetChannelUserId(index); }
		public string GetUserName(int index) { return GetNickName(index); }
		public string GetPicURL(int index) { return GetPictureUrl(index); }
		public bool GetIsAgreementPrivacy(int index) { return GetIsProfileDisplayAgreement(index); }
	}
}
