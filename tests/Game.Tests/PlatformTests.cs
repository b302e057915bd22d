/*
 * Checks the platform plug-ins and one encrypted server request. The platform tests reset the
 * engine, call the platform with a callback, run the engine so the answer can come back, then read
 * the result by its type, and they reset the engine again at the end. The request test reaches the
 * lobby as a guest, then sends a query from a coroutine that raises a flag the test polls.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlatformTests
{
	// The sign-in (the editor platform) answers with the user of ChaConfiguration.json.
	[Fact]
	public void SignInAnswersWithTheConfiguredUser()
	{
		Engine.Reset();
		ResponseResult init = null, login = null, info = null;
		SocialPlatform.instance.Initialize(r => init = r, false);
		// One engine run follows each call so its answer can come back before the next call is
		// made.
		Engine.Run(1);
		SocialPlatform.instance.Login(r => login = r);
		Engine.Run(1);
		SocialPlatform.instance.GetUserInfo(r => info = r);
		Engine.Run(1);
		Assert.True(init.isSuccess && login.isSuccess && info.isSuccess);
		Assert.Equal(SocialPlatformResponseResult.eSuccessType.DoLogin, init.GetResultData<SocialPlatformResponseResult.Initialize>().successType);
		Assert.Equal("editmode_user_0", SocialPlatformDataBase.instance.userData.userID);
		Assert.Equal("editmode_user_0", SocialPlatformDataBase.instance.userData.gameServerUserID);
		Engine.Reset();
	}

	// The store of the device stand-in answers a purchase unpaid, through the game's receiver.
	[Fact]
	public void PurchaseComesBackFailedThroughTheReceiver()
	{
		Engine.Reset();
		SetupStartupGameObject.instance.Setup();
		var data = new BillingPlatformData.PurchaseData_Raven();
		data.itemData.transactionId = "1";
		data.itemData.itemCode = "trophy_1";
		data.itemData.amount = 1;
		ResponseResult result = null;
		BillingPlatform.instance.Purchase(r => result = r, data);
		// Purchase gives no answer on its own; the answer comes only once the engine runs, here
		// within a limit of 10.
		Assert.Null(result);
		Assert.True(Engine.RunUntil(() => result != null, 10));
		Assert.False(result.isSuccess);
		Assert.Equal("R_2000", result.GetResultData<BillingPlatformResponseResult.PurchaseFail>().errorCode);
		Engine.Reset();
	}
}

public class RequestTests
{
	// After login a request goes through NetDispatcher.DispatchSync encrypted with the key of
	// the login answer, and its NetRecive class reads the server's record.
	[Fact]
	public void AfterLoginARequestAndItsReplyAreEncrypted()
	{
		using (var run = new GameRun())
		{
			run.ToLobby();
			GameServer.Account account = run.Player;
			Assert.Equal(run.server.CryptoKey, HTTP.instance.cryptoKey);
			// Three tires are set on the server's record first, so the reply's tireCnt can be
			// checked against that known value.
			account.Tires = 3;
			var query = new NetQuery.CheckTire();
			query.Set();
			var result = new NetDispatcherResult();
			bool done = false;
			// DispatchSync has to be yielded on inside a coroutine, so it runs in Dispatch on
			// NetDispatcher; done sets the flag that run.Until polls, up to 300.
			NetDispatcher.instance.StartCoroutine(Dispatch(query, result, () => done = true));
			Assert.True(run.Until(() => done, 300));
			Assert.True(result.isSuccess, result.errorCode);
			Assert.Equal(3, result.GetReciveData<NetRecive.CheckTire>().tireCnt);
		}
	}

	/// <summary>
	/// Waits until DispatchSync has finished, and only then calls done.
	/// </summary>
	static IEnumerator Dispatch(NetQuery.NetQueryData query, NetDispatcherResult result, Action done)
	{
		yield return NetDispatcher.instance.DispatchSync(query, result);
		done();
	}
}
