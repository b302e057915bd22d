using UnityEngine;
using System;
using System.Collections;

public partial class AssetBundleManager
{
	IEnumerator UpdateResource()
	{
		if( m_IsCleanCache )
		{
			Caching.CleanCache();
		}

		// With no network the platform step shows its own warning popup.
		if( Application.internetReachability != NetworkReachability.NotReachable )
		{
			yield return StartCoroutine( LoadPatchCatalogue() );
			if( isStopTitle ) yield break;
		}

		// Started without being awaited, so this coroutine ends as the platform step begins.
		StartCoroutine( InitPlatform() );
	}

	// The catalogue lists each bundle as {name, ver, type}; the bundle itself is at assetPatchURL + name.
	IEnumerator LoadPatchCatalogue()
	{
		Loading.Create( "Check Catalogue" );
		m_PatchCatalogueList.Clear();

		NetTimer timer = NetTimer.Create();
		using( WWW www = new WWW( Glocalization.instance.address.assetCatalogueURL ) )
		{
			while( www.isDone == false )
			{
				if( timer.IsTimeOut() )
				{
					timer.ReleaseObject();
					ReconnectPopup();
					yield break;
				}
				yield return null;
			}
			timer.ReleaseObject();

			if( www.error != null )
			{
				ReconnectPopup();
				yield break;
			}

			JSONObject catalogue = new JSONObject( www.text );
			cdnVersion = catalogue.GetInt( "cdnVersion" );

			foreach( JSONObject row in catalogue.GetJSONArray( "assets" ) )
			{
				PatchCatalogue patch;
				patch.assetURL = Glocalization.instance.address.assetPatchURL + row.GetString( "name" );
				patch.assetVer = row.GetInt( "ver" );
				// Throws on a type string that PatchLoadType doesn't name.
				patch.loadType = (PatchLoadType)Enum.Parse( typeof(PatchLoadType), row.GetString( "type" ) );
				// Keyed by the bare name, so a name listed twice keeps its last row.
				m_PatchCatalogueList[ row.GetString( "name" ) ] = patch;

				if( Caching.IsVersionCached( patch.assetURL, patch.assetVer ) == false )
				{
					// One bundle missing from the cache at its listed version is enough to set the
					// flag.
					isSendCDNLog = true;
				}
			}
		}

		cdnStartTime = DateTime.Now;
		flowPatchTime = 0.0f;
		isStartCDNDown = true;
		Loading.ReleaseObject();
	}
}
