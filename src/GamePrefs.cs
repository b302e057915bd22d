/*
 * Exposes the game's own PlayerPrefs entries as typed bool properties. Each eType member name is
 * the storage key, and values are read and written through NNPrefsUtil. These keys share
 * PlayerPrefs with the base class's eBaseType keys. So when the singleton is created, it checks
 * the two enums for names they have in common and logs an error for each clash.
 */
using UnityEngine;


// ゲーム内で扱うPlayerPrefsの管理

public class GamePrefs : GamePrefsCommon
{
	protected enum eType
	{
		IsAllowPoneBook = 0,						// 電話帳アクセス許可するかどうか
		IsUsingFirstHiddenDriverBuyChance,			// フリードライバーガチャを購入するかどうか

		MaxCount,
	}


	// シングルトン /////////////////////////////////////////////////////
	protected static GamePrefs ms_Instance = null;
	public static GamePrefs instance
	{
		get
		{
			if( ms_Instance == null )
			{
				ms_Instance = new GamePrefs();
				ms_Instance.CheckVaildKey();
			}

			return ms_Instance;
		}
	}





	////////////////////////////////////////////
	// 以下はゲーム側で必要な処理を加え開発者毎に公開するもの。
	////////////////////////////////////////////
	
	protected void CheckVaildKey()
	{

		// Only the first two eBaseType values are compared (the bound is the literal 2) against
		// every eType name. A clash is only logged; nothing stops it.
		for( int i = 0; i < 2; i++ )
		{
			eBaseType eIndex = (eBaseType)i;

			for( int j = 0; j < (int)eType.MaxCount; j++ )
			{
				eType eEtype = (eType)j;

				if( eIndex.ToString() == eEtype.ToString() )
				{
					string sErrorMessage = "GamePrefsKey clash : base key[ " + eIndex.ToString() + " ] expend key [ " + eEtype.ToString() + " ]" ;
					Debug.LogError( sErrorMessage );
				}
			}
		}
	}

	
	// テスト用 ///////////////////////////////////////////////
	protected void RemoveAllKey()
	{
		for( int i = 0; i < 2; i++ )
		{
			eBaseType eIndex = (eBaseType)i;

			PlayerPrefs.DeleteKey( eIndex.ToString() );
		}

		for( int j = 0; j < (int)eType.MaxCount; j++ )
		{
			eType eEtype = (eType)j;

			PlayerPrefs.DeleteKey( eEtype.ToString() );
		}
	}
	


	///////////////////////////////////////////////////////////////////////////
	// ユーザーデータ
	
	public bool isAllowAccessPoneBook
	{
		// Returns false when the key has never been stored.
		get { return NNPrefsUtil.GetBoolean(eType.IsAllowPoneBook.ToString(),false); }
		set { NNPrefsUtil.SetBoolean(eType.IsAllowPoneBook.ToString(), value); }
	}
	public bool isUsingFirstHiddenDriverBuyChance
	{
		get { return NNPrefsUtil.GetBoolean(eType.IsUsingFirstHiddenDriverBuyChance.ToString(),false); }
		set { NNPrefsUtil.SetBoolean(eType.IsUsingFirstHiddenDriverBuyChance.ToString(), value); }
	}
};
