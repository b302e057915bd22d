using UnityEngine;

/// <summary>
/// 로딩시에 커스터머이징 하는 방살 추가 / 구현부에서 제어하기 위해 구현부 건드리진 말자.
/// </summary>
public class UnitySceneLoader_Custom : UnitySceneLoader
{
    protected override void _OnPrepareLoadLevel(string level)
    {
        // Adds nothing to the base; kept as the custom hook point.
        base._OnPrepareLoadLevel(level);
    }

    protected override void _OnCompleteLoadLevel(string level)
    {
        base._OnCompleteLoadLevel(level);
    }
}
