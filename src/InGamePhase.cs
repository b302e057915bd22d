using UnityEngine;

/// <summary>
/// One step in a chain of phases. NextPhase starts the linked phase, and the last phase leaves the
/// link empty.
/// </summary>
public class InGamePhase : MonoBehaviour {

	public InGamePhase nextPhaseObject;

	// Use this for initialization
	protected virtual void Start () {
	
	}

	// Update is called once per frame
	protected virtual void Update () 
	{
	}

	public virtual void Play()
	{
	}

	public virtual void NextPhase()
	{
		if( nextPhaseObject != null )
		{
			nextPhaseObject.Play();
		}
	}
}
