using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

// Event and achievement jobs, driven from the start as a new guest.
public class EventTests
{
	readonly ITestOutputHelper output;
	public EventTests(ITestOutputHelper output) { this.output = output; CarInfoManager.instance = null; }

	static string Errors() { return string.Join("\n", Engine.Exceptions.Select(e => e.ToString()).Distinct().Take(5)); }

	static T Find<T>(string name) where T : Component
	{
		GameObject go = GameObject.Find(name);
		return go == null ? null : go.GetComponent<T>();
	}

	// J40: the first login counts day 1: the seven-day popup lists the server's rewards, stamps day 1 and shows its reward, sent to the mailbox.
	[Fact]
	public void SevenDayAttendanceStampsTheFirstDay()
	{
		using (var run = new GameRun())
		{
			run.ToLobby();
			Assert.True(run.Until(() => GameObject.Find("SevenDayAttendRewardPop(Clone)") != null, 600), Errors());
			GameServer.Account account = run.Player;
			var pop = Find<SevenDayAttendEventPop>("SevenDayAttendEventPop(Clone)");
			Assert.Equal(new[] { "x500", "x2", "x1000", "x2", "x1500", "x5", "x5" }, pop.m_AttendUnit.Select(u => u.m_ItemNumberLabel.text));
			Assert.Equal(new[] { true, false, false, false, false, false, false }, pop.m_AttendUnit.Select(u => u.m_Stamp.activeSelf));
			Assert.Equal("itemcodeName1", pop.m_AttendUnit[3].m_ItemNameLabel.text);
			Assert.Equal(1, SevenDayAttendDataBase.instance.m_AttendDay);
			Assert.Equal("AttendGainExplain_MailBox", Find<SevenDayAttendRewardPop>("SevenDayAttendRewardPop(Clone)").m_GainExplain.text);
			Assert.Equal(1, account.AttendDay);
			Assert.Contains(account.Gifts, g => g.Type == "003" && g.Qty == 500);
			run.Send("SevenDayAttendEventPop(Clone)", "OnExit");
			run.Frames(5);
			Assert.Null(GameObject.Find("SevenDayAttendEventPop(Clone)"));
			Assert.True(Engine.Exceptions.Count == 0, Errors());
		}
	}
}
