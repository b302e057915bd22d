using UnityEngine;

public class SetupStartupGameObject_Custom : SetupStartupGameObject
{
    public override void Setup()
    {
        // Adds nothing to the base setup; kept as the custom hook point.
        base.Setup();
    }
}
