using UnityEngine;


public class PlayerBumper : MonoBehaviour
{
    public Material[] materials;

    private void Awake()
    {
    }

	// Use this for initialization
	void Start ()
    {
	    
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void SetBumperCount(int count)
    {
        // While the bullhorn bumper is shown, visibility is left alone and only the material is
        // updated.
        if (!Player.instance.IsBullHornBumperState())
        {
            NGUITools.SetActive(gameObject, (count > 0) ? true : false);
        }

        if (ReferenceEquals(this.materials, null)){ return; }
        Renderer[] comps = this.GetComponentsInChildren<Renderer>();
        if (ReferenceEquals(comps, null) || comps.Length<=0){ return; }

        // Count picks the material; 1 uses the first, 0 also uses the first, and counts past the
        // array reuse the last.
        int index = Mathf.Clamp(count-1, 0, this.materials.Length-1);

        // Only the first child renderer gets the material.
        comps[0].material = this.materials[index];
    }

    /// <summary>
    /// Sets the show bumper.
    /// </summary>
    /// <param name="isShow">If set to <c>true</c> is show.</param>
    public void SetShowBumper(bool isShow)
    {
        NGUITools.SetActive(this.gameObject, isShow);
    }
}
