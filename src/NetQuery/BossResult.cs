/*
 * Builds the boss star-reward POST body from shared singletons. Star count, hidden boss point and
 * boss win count come from Player, and the channel user id comes from SocialPlatformDataBase. A
 * bossWinInfo array adds one entry per boss in BossDataBase. Build reads these values at the
 * moment it runs, so the caller must update the singletons before calling it.
 */
namespace NetQuery {
	using static NetDispatcher;

	public class BossResult : NetQueryData {

		public BossResult() {
			Init("/user/boss/star/reward/", new NetRecive.BossResult(), eHTTPMethodType.POST);
		}

		public void Build() {
			BossDataBase bossDataBase = BossDataBase.instance;

			writer.WriteObjectStart();
			writer.WritePropertyName("userReq");
			{
				writer.WriteObjectStart();
				// push base data	
				Generic_HTTP.PushToken(writer);
				Generic_HTTP.PushAccuntSeq(writer);

				// add data
				writer.WritePropertyName("starCount");
				writer.Write(Player.instance.starCount);

				writer.WritePropertyName("hiddenBossPoint");
				writer.Write(Player.instance.hiddenBossPoint);

				writer.WritePropertyName("channelId");		// playerSeq를 보내지 않고 cn 번호를 보낸다. PlayerSeq가 서버 리스타트시 바뀌므로 cn을 보내야 한다.
				writer.Write(SocialPlatformDataBase.instance.userData.userID);
				
				writer.WritePropertyName("bossWinCount");	// 최초 승리 보스레벨 기록
				writer.Write(Player.instance.bossWinCount);
				
				// 보낼때 prefs를 보내지 않고 bossWinInfo를 보낸다
				writer.WritePropertyName("bossWinInfo");
				{
					writer.WriteArrayStart();
					for (int i = 0; i < bossDataBase.curBossCount; i++) {
						writer.WriteObjectStart();

						writer.WritePropertyName("bossType");
						// Array positions are zero-based but bossType is sent one-based, so i = 0
						// goes out as bossType 1.
						writer.Write(i + 1);

						writer.WritePropertyName("point");
						writer.Write(bossDataBase.GetBossData(i).prefs);
						writer.WriteObjectEnd();
					}

					writer.WriteArrayEnd();
				}

				writer.WriteObjectEnd();
			}

			writer.WriteObjectEnd();
		}
		public void SetQuery() { Build(); }
	}
}
