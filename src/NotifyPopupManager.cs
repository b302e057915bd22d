/*
 * A singleton that queues popup requests by stage type and runs the matching stages one at a time.
 * Build registers the lobby, car house, invite friend, shop and driver page stages and gives each
 * the same finish callback. Execute adds a type to the queue and starts it only if the queue was
 * empty. When a stage finishes, OnFinishStage drops the head of the queue and starts the next
 * entry. ReleaseStage destroys the stages and drops the singleton, so the next access rebuilds
 * everything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//===================================================================
//	ポップアップマネージャー
//===================================================================
public class NotifyPopupManager
{
	protected static NotifyPopupManager	ms_Instance		= null;
	public static NotifyPopupManager instance
	{
		get
		{
			if( ms_Instance == null )
			{
				ms_Instance = new NotifyPopupManager();
				ms_Instance.Build();
			}
			
			return ms_Instance;
		}
		set
		{
			// This setter can replace or clear the instance; if it is null, the next get builds a
			// new one.
			ms_Instance = value;
		}
	}

    public static bool IsMakeInstance()
    {
        if( ms_Instance == null )
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Destroys the stage singletons, then forgets this manager; any entries still queued are lost
    /// with it.
    /// </summary>
    public void ReleaseStage()
    {
		NotifyPopupStageLobby.DestroyInstance();
		NotifyPopupStageMyCarHouse.DestroyInstance();
		NotifyPopupStageInviteFriend.DestroyInstance();
		NotifyPopupStageShop.DestroyInstance();
        NotifyPopupStageDriverPage.DestroyInstance();

        ms_Instance = null;
    }

	private	NotifyPopupStage.FinishHandle	m_SelfFinishHandle;
	protected	IDictionary<NotifyPopupDatabase.eStageType , NotifyPopupStage>	m_StageContainer;
	
	protected void Build()
	{
		m_StageContainer	= new Dictionary<NotifyPopupDatabase.eStageType , NotifyPopupStage>();
		m_SelfFinishHandle	= new NotifyPopupStage.FinishHandle( OnFinishStage );
		
		NotifyPopupStageLobby tLobbyStage = NotifyPopupStageLobby.MakeInstance();
		_AddStage( tLobbyStage );
		
		NotifyPopupStageMyCarHouse tMyCarHouse = NotifyPopupStageMyCarHouse.MakeInstance();
		_AddStage( tMyCarHouse );
		
		NotifyPopupStageInviteFriend tInviteFriend = NotifyPopupStageInviteFriend.MakeInstance();
		_AddStage( tInviteFriend );
		
		NotifyPopupStageShop tShop = NotifyPopupStageShop.MakeInstance();
		_AddStage( tShop );

        NotifyPopupStageDriverPage tDriverPage = NotifyPopupStageDriverPage.MakeInstance();
        _AddStage(tDriverPage);
	}
	
	protected void _AddStage( NotifyPopupStage Stage )
	{
		// A second stage with the same type is ignored with a warning, so the first registration
		// wins.
		if( m_StageContainer.ContainsKey(Stage.stageType) == true )
		{
			Debug.LogWarning( "NotifyPopupManager::_AddStage" );
			return;
		}
		
		Stage.SetFinishEvent( m_SelfFinishHandle );
		
		m_StageContainer.Add( Stage.stageType , Stage );
	}
	
	public void OnFinishStage( NotifyPopupDatabase.eStageType Type )
	{
		// Removes the head of the queue, which _DoRunCommand started, and runs the next entry. The
		// Type argument is not used.
		m_CommandWaitQueue.Dequeue();
		_DoRunCommand();
	}
	
	//=================================================
	//	コマンドメソッドの管理
	//=================================================
	protected Queue<NotifyPopupDatabase.eStageType>	m_CommandWaitQueue	= new Queue<NotifyPopupDatabase.eStageType>();

	public void Execute( NotifyPopupDatabase.eStageType Type )
	{
		if( Type == NotifyPopupDatabase.eStageType.None || Type >= NotifyPopupDatabase.eStageType.MaxCount )
		{
			return;
		}

		if( Glocalization.instance.system.enableNotifyPopupSystem == false )
		{
			return;
		}

		m_CommandWaitQueue.Enqueue( Type );
		
		// Only an entry added to an empty queue starts at once; later ones wait until
		// OnFinishStage moves the queue forward.
		if( m_CommandWaitQueue.Count == 1 )
		{
			_DoRunCommand();
		}
	}
	
	public void _DoRunCommand()
	{
		//===================================================
		//	実行
		//===================================================
		if( m_CommandWaitQueue.Count == 0 )
		{
			return;
		}
		
		NotifyPopupDatabase.eStageType tStageType = m_CommandWaitQueue.Peek();
		
		// A type with no registered stage, for example Equipment, yields null here.
		NotifyPopupStage tStage = null;
		m_StageContainer.TryGetValue( tStageType , out tStage );
		
		// The type is removed from the head of the queue, so later commands still run.
		if( tStage == null )
		{
			Debug.LogWarning( "Fail _DoRunCommand() :" + tStageType.ToString() );
			m_CommandWaitQueue.Dequeue();
			_DoRunCommand();
			return;
		}				
		
		// The stage runs as a coroutine, and its entry stays at the head of the queue until it
		// reports back through OnFinishStage.
		tStage.Execute();	
		
	}

	public void PopupLastWeekTimeAttack()
	{
		// The dictionary indexer throws if no Lobby stage is registered.
		NotifyPopupStageLobby tStage = m_StageContainer[NotifyPopupDatabase.eStageType.Lobby] as NotifyPopupStageLobby;
		tStage.PopupLastWeekTimeAttack();
	}
}
