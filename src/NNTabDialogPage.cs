using UnityEngine;

/// <summary>
/// Nn tab dialog page.
/// </summary>
public class NNTabDialogPage : MonoBehaviour
{
	/// <summary>
	/// The owning dialog, set by NNTabDialogPageData.Init.
	/// </summary>
	protected NNTabDialog m_Parent;

	
	/// <summary>
	/// Sets the parents.
	/// </summary>
	/// <value>The parents.</value>
	public NNTabDialog parents
	{
		set {
			m_Parent = value;
		}
		get {
			return m_Parent;
		}
	}
	
	protected virtual void Awake()
	{
				
	}

	protected virtual void Start()
	{

	}

	protected virtual void Update()
	{

	}
	
	#region Activations.
	/// <summary>
	/// Activation goes through NNUtil.SetActive, so children are enabled only when none were
	/// active.
	/// </summary>
	public virtual void OnActive()
	{
		NNUtil.SetActive(this.gameObject, true);
	}
	
	public virtual void OnDeactive()
	{
		NNUtil.SetActive(this.gameObject, false);
	}
		
	#endregion

	public virtual void OnInitialize()
	{
		
	}
}
