/*
 * Builds the POST body for "/play/game/start/": a "gameStartReq" object with the auth token,
 * account sequence and chosen car, read back by NetRecive.GameStart. Build also sends carSeq.
 * TrialBuild, and the three-argument Build that forwards to it, write the same object without
 * carSeq. Both paths add one to carNo before writing it.
 */
using UnityEngine;
using NetRecive;

namespace NetQuery
{
	public class GameStart : NetQueryData
	{
		public GameStart()
			: base()
		{
			BuildURL("/play/game/start/", (NetReciveData)new NetRecive.GameStart(), NetDispatcher.eHTTPMethodType.POST);
		}

		/// <summary>
		/// carNo is taken zero-based, so the accepted inputs 0 to 3 go out as 1 to 4.
		/// </summary>
		public void Build(
			long carSeq			//車のシーケンス
			, int carNo			//車No
			, string carClass	//車クラス
			, bool isTrial		//トライアルフラグ
			)
		{
			m_Writer.WriteObjectStart();
			m_Writer.WritePropertyName("gameStartReq");
			{
				m_Writer.WriteObjectStart();

				//リクエストに含める認証キー
				Generic_HTTP.PushToken(m_Writer);

				//リクエストに含める　アカウントキー
				Generic_HTTP.PushAccuntSeq(m_Writer);

				//引数
				m_Writer.WritePropertyName("carSeq");
				m_Writer.Write(carSeq);

                m_Writer.WritePropertyName("carNo");
                m_Writer.Write(carNo + 1);      // Serverは 1〜4 を扱う

				m_Writer.WritePropertyName("carClass");
				m_Writer.Write(carClass);

				m_Writer.WritePropertyName("isTrial");
				m_Writer.Write(isTrial);

				m_Writer.WriteObjectEnd();
			}
			m_Writer.WriteObjectEnd();
		}

        /// <summary>
        /// Writes the same layout as Build but without the carSeq field. isTrial still comes from
        /// the caller and is not forced to true.
        /// </summary>
        public void TrialBuild(int carNo    //車No
            , string carClass   //車クラス
            , bool isTrial      //トライアルフラグ
            )
        {
            m_Writer.WriteObjectStart();
            m_Writer.WritePropertyName("gameStartReq");
            {
                m_Writer.WriteObjectStart();

                //リクエストに含める認証キー
                Generic_HTTP.PushToken(m_Writer);

                //リクエストに含める　アカウントキー
                Generic_HTTP.PushAccuntSeq(m_Writer);

                //引数
                m_Writer.WritePropertyName("carNo");
                m_Writer.Write(carNo + 1);      // Serverは 1〜4 を扱う

                m_Writer.WritePropertyName("carClass");
                m_Writer.Write(carClass);

                m_Writer.WritePropertyName("isTrial");
                m_Writer.Write(isTrial);

                m_Writer.WriteObjectEnd();
            }
            m_Writer.WriteObjectEnd();
        }
		/// <summary>
		/// This overload differs from Build only by leaving out carSeq. A call without a car
		/// sequence lands here and sends no carSeq key.
		/// </summary>
		public void Build(int carNo, string carClass, bool isTrial) { TrialBuild(carNo, carClass, isTrial); }
	}
}
