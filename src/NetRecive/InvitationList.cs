/*
 * Reads the list of invited users from the NetQuery.InvitationList response. Length and its alias
 * dataCnt give the entry count, and the indexed getters read each entry's user id and invite date,
 * keyed by eType member names.
 */
using UnityEngine;


namespace NetRecive
{
	public class InvitationList : NetReciveData
	{
		public enum eType
		{
			invitations,//JSONObject	サーバ登録済みユーザ一覧
			userId,//String		ユーザID
			inviteDate,//String		紹介日

			Count,
		}


		/// <summary>
		/// サーバ登録済みユーザ一覧.
		/// </summary>
		public JSONObject[] invitations
		{
			get
			{
				return jsonData.GetJSONArray(eType.invitations.ToString());
			}
		}

		/// <summary>
		/// Gives 0 when the invitations array is absent, so an empty list and a missing list both
		/// give 0.
		/// </summary>
		public int Length
		{
			get
			{
				if (invitations != null)
				{
					return invitations.Length;
				}
				else
				{
					return 0;
				}
			}
		}


		/// <summary>
		/// ユーザID.
		/// </summary>
		public string GetUserId(int index)
		{
			if (!validIndex(index))
			{
				return string.Empty;
			}

			return invitations[index].GetString(eType.userId.ToString());
		}

		/// <summary>
		/// 紹介日.
		/// </summary>
		public string GetInviteDate(int index)
		{
			if (!validIndex(index))
			{
				return string.Empty;
			}

			return invitations[index].GetString(eType.inviteDate.ToString());
		}


		/// <summary>
		/// Rejects only an index at or past invitations.Length, after which the getters return an
		/// empty string.
		/// </summary>
		protected bool validIndex(int _index)
		{
			if (invitations.Length <= _index)
			{
				Debug.LogWarning("invelid index");
				return false;
			}

			return true;
		}


		public string userId(int index) {
			
			string temp = GetUserId (index);

			return temp;
		}
		public string inviteDate(int index) {

			string temp = GetInviteDate (index);

			return temp;
		}
		public int dataCnt { get { return Length; } }
		public string GetuserID(int index) { return GetUserId(index); }
		public string GetinviteDate(int index) { return GetInviteDate(index); }
	}
}
