using UnityEngine;

public class OSPlatformProcessInvoker_Custom : OSPlatformProcessInvoker
{
    /// <summary>
    /// Adds nothing to the base reset; kept as the custom hook point.
    /// </summary>
    public override void ResetSingletoneModule()
    {
        base.ResetSingletoneModule();
    }
}
