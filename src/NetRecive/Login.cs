/*
 * Reads the login response and turns it into session state. Account flags live in a nested result
 * object; when that object is absent they fall back to false, or to "6" for newWeekStart. The
 * attendance values are read from the top level. SetLoginInfo, or its alias SetSessionInfo, copies
 * the security token, token, crypto key and initial vector into HTTP.instance, plus the account
 * sequence when result exists.
 */
using UnityEngine;


namespace NetRecive
{
	public class Login : NetReciveData
	{
		public enum eType
		{
			cryptoKey,		// string	暗号化キー
			initialVector,	// string	初期化ベクトル
			blockExpire,	// string	ブロック解除日時
			result,			// JSONObject
			accountSeq,		// long		アカウント実施シーケンス

			registered,		// bool		サーバ登録済み情報
			takeTrophy,		// bool		現在のモーター所有判定
			newWeek,		// bool		週間ランキング解放情報
			newWeekStart,		// String	週間ランキング開始曜日
			newPresent,		// bool		プレゼント売物情報
			purchased,		// bool		更新履歴

			attend_resultCode,//int 		初回ログインボーナス処理の結果コード (値が0のとき正常表示)
			token,//long				新訂版通信のトークン(セッション管理用のトークン値)
			securityToken,//String			新訂版通信のセキュリティトークン
			attend_ivalue,//int 			初回ログインボーナス処理の報酬量

			awardYN,//boolean 初回ログインボーナスイベント報酬有無を判定
			MaxCount,
		}

		/// <summary>
		/// ブロック解除日時.
		/// </summary>
		public string blockExpire
		{
			get
			{
				return jsonData.GetString(eType.blockExpire.ToString());
			}
		}
			
		/// <summary>
		/// アイテム配布結果.
		/// </summary>
		public JSONObject result
		{
			get
			{
				// Read again on every access, so each flag getter below fetches the nested object
				// twice: once for the null check and once to read from it.
				return jsonData.GetJSONObject(eType.result.ToString());
			}
		}

		/// <summary>
		/// サーバ登録済みか.
		/// </summary>
		public bool registered
		{
			get
			{
				if (result != null)
				{
					return result.GetBoolean(eType.registered.ToString());
				}

				return false;
			}
		}

		/// <summary>
		/// 現在のモーター所有判定.
		/// </summary>
		public bool takeTrophy
		{
			get
			{
				if (result != null)
				{
					return result.GetBoolean(eType.takeTrophy.ToString());
				}

				return false;
			}
		}


		/// <summary>
		/// 週間ランキング解放フラグ.
		/// </summary>
		public bool newWeek
		{
			get
			{
				if (result != null)
				{
					return result.GetBoolean(eType.newWeek.ToString());
				}

				return false;
			}
		}

		/// <summary>
		///  週間ランキング開始曜日.
		/// </summary>
		public string newWeekStart
		{
			get
			{
				if (result != null)
				{
					return result.GetString(eType.newWeekStart.ToString());
				}

				// Fallback string when the response has no result object. It is returned as is,
				// with no parsing.
				return "6";
			}
		}

		/// <summary>
		/// プレゼント売物情報.
		/// </summary>
		public bool newPresent
		{
			get
			{
				if (result != null)
				{
					return result.GetBoolean(eType.newPresent.ToString());
				}

				return false;
			}
		}

		/// <summary>
		/// 更新履歴.
		/// </summary>
		public bool purchased
		{
			get
			{
				if (result != null)
				{
					return result.GetBoolean(eType.purchased.ToString());
				}

				return false;
			}
		}

		public int attend_resultCode
		{
			get
			{
				return jsonData.GetInt(eType.attend_resultCode.ToString());

			}
		}
		public int attend_ivalue
		{
			get
			{
				return jsonData.GetInt(eType.attend_ivalue.ToString());
			}
		}

		/// <summary>
		/// ログイン情報を設定する.
		/// </summary>
		public void SetLoginInfo()
		{
			// GlobalRankingList.GetNickName and GetPictureUrl build their Aes from the cryptoKey
			// and initialVector stored here, so this must run before those are read.
			HTTP.instance.preSecurityToken = jsonData.GetString(eType.securityToken.ToString());
			HTTP.instance.token = jsonData.GetLong(eType.token.ToString());

			HTTP.instance.cryptoKey = jsonData.GetString(eType.cryptoKey.ToString());
			HTTP.instance.initialVector = jsonData.GetString(eType.initialVector.ToString());
			// Without a result object, HTTP.instance.accountSeq keeps whatever value it had; the
			// other four fields are always overwritten.
			if (result != null)
			{
				HTTP.instance.accountSeq = result.GetLong(eType.accountSeq.ToString());
			}
		}


		/// <summary>
		/// アイテム付与フラグ ( 0 : 既に受け取った  1 : 受け取ったことがない).
		/// </summary>
		public bool awardYN
		{
			get
			{
				if (result != null)
				{
					return result.GetBoolean (eType.awardYN.ToString ());
				}

				return false;
			}
		}

		public void SetSessionInfo() { SetLoginInfo(); }
		/// <summary>
		/// resultCode returns the inherited errorCode. The other aliases map blockDate, mailBox,
		/// cashPurchaseEvent, newWeekFriendRankStart, attendResultCode and attendDay onto the
		/// properties above.
		/// </summary>
		public string resultCode { get { return errorCode; } }
		public string blockDate { get { return blockExpire; } }
		public bool mailBox { get { return newPresent; } }
		public bool cashPurchaseEvent { get { return purchased; } }
		public string newWeekFriendRankStart { get { return newWeekStart; } }
		public int attendResultCode { get { return attend_resultCode; } }
		public int attendDay { get { return attend_ivalue; } }
	}
}
