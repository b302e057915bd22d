/*
 * Builds the JSON body for a POST to "/play/ff/", with a NetRecive.FF reader registered to read
 * the reply. The constructor gives BuildURL the endpoint path, the reader and the HTTP method.
 * Build then writes one "gfq" object into the inherited m_Writer. That object holds the auth token
 * and account sequence from Generic_HTTP, every race argument under a short key, a local timestamp
 * and an optional "bgm" array of special mission entries. Each call to Build writes another
 * complete top-level object to the same writer.
 */
using System;
using System.Collections.Generic;
using NetRecive;

namespace NetQuery
{
	public class FF : NetQueryData
	{
		public FF()
			:base()
		{
			// Sets the endpoint, a new NetRecive.FF reader and POST on the base class before any
			// body is written.
			BuildURL("/play/ff/", (NetReciveData) new NetRecive.FF(), NetDispatcher.eHTTPMethodType.POST);
		}
		
		/// <summary>
		/// The order of the arguments does not match the order of the written keys. All 34 are
		/// written once, each under a fixed short key, so the server sees the key and not the
		/// argument position.
		/// </summary>
		public void Build(
			long distanceMeter
			, long carInSectorSpeed
			, long currentPosition
			, long usedBanana
			, int areaNo
			, long maxPlaceInDistance
			, long headingDegree
			, long bananaItemCount
			, string longitude
			, long raceTime
			, long gpsHorAccc
			, long goalCount
			, long longDp
			, long longM
			, long raceSeq
			, string latitude
			, long longS
			, long totalDistance
			, long longSp
			, int usePostCount
			, string countryCode
			, bool isGPSUsing
			, int booCount
			, int maxTurboCount
			, int backupHotPoint
			, int hotPoint
			, int carSimulationId
			, int backupRestCount
			, int listCount
			, bool isTorque
			, int lastIntervalBarCount
			, int lastDiffPlaceInOneTurn
			, int longAlt
			, int shopPurchased
		)
		{
			// The outer object and the nested "gfq" object close in reverse order at 175 and 177.
			// A property written outside the inner block would sit at the top level, beside "gfq".
			base.m_Writer.WriteObjectStart();
			base.m_Writer.WritePropertyName("gfq");
			{
				base.m_Writer.WriteObjectStart();
				//리퀘스트에 포함되는Generic_HTTP.PushToken(인증키)
				Generic_HTTP.PushToken(base.m_Writer);
				//리퀘스트에 포함되는Generic_HTTP.PushAccuntSeq(계정키)
				Generic_HTTP.PushAccuntSeq(base.m_Writer);
				//읽어들인 파라미터 리퀘스트에 포함
				{
					base.m_Writer.WritePropertyName("ht");
					base.m_Writer.Write(totalDistance);
					base.m_Writer.WritePropertyName("nc");
					// The server gets areaNo + 1, so area 0 goes out as 1. An argument that is
					// already one-based ends up two above the zero-based value.
					base.m_Writer.Write(areaNo + 1);
					base.m_Writer.WritePropertyName("xx");
					base.m_Writer.Write(currentPosition);
					base.m_Writer.WritePropertyName("cx");
					base.m_Writer.Write(headingDegree);
					base.m_Writer.WritePropertyName("ed");
					base.m_Writer.Write(goalCount);
					base.m_Writer.WritePropertyName("to");
					base.m_Writer.Write(carInSectorSpeed);
					base.m_Writer.WritePropertyName("rc");
					base.m_Writer.Write(gpsHorAccc);
					base.m_Writer.WritePropertyName("ve");
					base.m_Writer.Write(maxPlaceInDistance);
					base.m_Writer.WritePropertyName("mg");
					// Longitude here and latitude under "nl" are written as the strings passed in,
					// not as numbers.
					base.m_Writer.Write(longitude);
					base.m_Writer.WritePropertyName("ch");
					base.m_Writer.Write(raceSeq);
					base.m_Writer.WritePropertyName("yy");
					base.m_Writer.Write(bananaItemCount);
					base.m_Writer.WritePropertyName("bm");
					base.m_Writer.Write(usedBanana);
					base.m_Writer.WritePropertyName("od");
					base.m_Writer.Write(distanceMeter);
					base.m_Writer.WritePropertyName("tp");
					base.m_Writer.Write(raceTime);
					base.m_Writer.WritePropertyName("nl");
					base.m_Writer.Write(latitude);
					base.m_Writer.WritePropertyName("aa");
					base.m_Writer.Write(longSp);
					base.m_Writer.WritePropertyName("ds");
					base.m_Writer.Write(longDp);
					base.m_Writer.WritePropertyName("lo");
					base.m_Writer.Write(longM);
					base.m_Writer.WritePropertyName("os");
					base.m_Writer.Write(longS);
					base.m_Writer.WritePropertyName("wv");
					base.m_Writer.Write(usePostCount);
					base.m_Writer.WritePropertyName("cc");
					base.m_Writer.Write(countryCode);
					base.m_Writer.WritePropertyName("gc");
					base.m_Writer.Write(isGPSUsing);
					//기타 파라미터 리퀘스트에 포함
					base.m_Writer.WritePropertyName("currentTime");
					// Uses the device's local clock, not UTC, formatted as 14 digits from year to
					// second. A time of 3:05:09 PM ends in 150509.
					base.m_Writer.Write(System.DateTime.Now.ToString("yyyyMMddHHmmss"));
					//클라이언트에서 필요한정보
					base.m_Writer.WritePropertyName("boo");
					base.m_Writer.Write(booCount);
					base.m_Writer.WritePropertyName("mt");
					base.m_Writer.Write(maxTurboCount);
					base.m_Writer.WritePropertyName("bp");
					base.m_Writer.Write(backupHotPoint);
					base.m_Writer.WritePropertyName("st");
					base.m_Writer.Write(hotPoint);
					base.m_Writer.WritePropertyName("stc");
					base.m_Writer.Write(carSimulationId);
					base.m_Writer.WritePropertyName("lb");
					base.m_Writer.Write(backupRestCount);
					base.m_Writer.WritePropertyName("dn");
					// Like areaNo, listCount goes out one higher: 0 becomes 1.
					base.m_Writer.Write(listCount + 1);
					base.m_Writer.WritePropertyName("tr");
					base.m_Writer.Write(isTorque);
					base.m_Writer.WritePropertyName("ns");
					base.m_Writer.Write(lastIntervalBarCount);
					base.m_Writer.WritePropertyName("ag");
					base.m_Writer.Write(lastDiffPlaceInOneTurn);
					base.m_Writer.WritePropertyName("cs");
					base.m_Writer.Write(longAlt);
					base.m_Writer.WritePropertyName("sp");
					base.m_Writer.Write(shopPurchased);

					// Missions for number 9003 are collected before those for 9004. Each is then
					// looked up again by id, so the result keeps that order and any repeated ids.
					SpecialMission[] deceiverList = AchievementManager.GetSpecialMissionListtoMissionNo(9003);
					SpecialMission[] locatorList = AchievementManager.GetSpecialMissionListtoMissionNo(9004);
					var elements = new List<SpecialMission>();
					if (deceiverList.Length > 0)
					{
						for (int i = 0; i < deceiverList.Length; i++)
						{
							elements.Add(
								AchievementManager.GetSpecialMissionData(deceiverList[i].id)
							);
						}
					}
					if (locatorList.Length > 0)
					{
						for (int i = 0; i < locatorList.Length; i++)
						{
							elements.Add(
								AchievementManager.GetSpecialMissionData(locatorList[i].id)
							);
						}
					}
					// When neither lookup finds a mission, "bgm" is left out entirely instead of
					// being sent as an empty array.
					if (elements.Count > 0)
					{
						base.m_Writer.WritePropertyName("bgm");
						//배열의 시작
						base.m_Writer.WriteArrayStart();
						for (int i = 0; i < elements.Count; i++)
						{
							// Each entry becomes {"mq": id, "cv": returnVal}, taken from the data
							// returned by GetSpecialMissionData and not from the list entry
							// itself.
							base.m_Writer.WriteObjectStart();
							base.m_Writer.WritePropertyName("mq");
							base.m_Writer.Write(elements[i].id);

							base.m_Writer.WritePropertyName("cv");
							base.m_Writer.Write(elements[i].returnVal);
							base.m_Writer.WriteObjectEnd();
						}
						base.m_Writer.WriteArrayEnd();
					}
				}
				base.m_Writer.WriteObjectEnd();
			}
			base.m_Writer.WriteObjectEnd();
		}
	}
}
