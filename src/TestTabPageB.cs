/*
 * Keeps the base page activation and deactivation, and when the spec's debug-log flag is set it
 * also logs each change for page B.
 */
using UnityEngine;

public class TestTabPageB : NNTabDialogPage {

    public override void OnActive()
    {
        base.OnActive();

        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log("OnActive : TabPageB");
    }

    public override void OnDeactive()
    {
        base.OnDeactive();

        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log("OnDeactive : TabPageB");
    }
}
