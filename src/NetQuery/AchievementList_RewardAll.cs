/*
 * Sets up a POST request that accepts all achievement rewards for the given mission sequence
 * numbers, with the reply going to the matching NetRecive parser; SetRewardIdList only calls
 * Build.
 */
namespace NetQuery
{
	public class AchievementList_RewardAll : NetQueryData
	{
		public AchievementList_RewardAll () : base ()
		{
			url = "/achievement/reward/acceptAll";
			reciver = new NetRecive.AchievementList_RewardAll ();
			m_MethodType = NetDispatcher.eHTTPMethodType.POST;
		}
		
		/// <summary>
		/// Builds the missions.
		/// </summary>
		/// <param name='missionSeqs'>
		/// Mission seqs.
		/// </param>
		public void Build (int[] missionSeqs)
		{
			writer.WriteObjectStart ();
			writer.WritePropertyName ("gameMissionReq");
			
			writer.WriteObjectStart ();
			
			Generic_HTTP.PushToken (writer);
			Generic_HTTP.PushAccuntSeq (writer);
			
			writer.WritePropertyName ("missionSeqs");
			
			writer.WriteArrayStart ();
			// Each number becomes one array element, in input order. An empty array gives an empty
			// JSON array, and a null array throws at the foreach.
			foreach (int seq in missionSeqs) {
				writer.Write (seq);
			}
			writer.WriteArrayEnd ();
			
			writer.WriteObjectEnd ();
			writer.WriteObjectEnd ();
		}
		public void SetRewardIdList(int[] missionSeqs) { Build(missionSeqs); }
	}
}
