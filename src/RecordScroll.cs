/*
 * Clamps a scrolling record list in local space. Awake takes the start position as the lower bound
 * and sets the upper y to the button count times 87. Update snaps the list back whenever it leaves
 * that range.
 */
using UnityEngine;

public class RecordScroll : MonoBehaviour {
    // 로컬 좌표 기준으로 처리됨
    public Vector3 beginPos;
    public Vector3 endPos;

    float imageHeight = 87f;

    public UIButton[] buttons;

    void Awake() {

        beginPos = gameObject.transform.localPosition;
        buttons = gameObject.GetComponentsInChildren<UIButton>();

        // beginPos 와 y값만 다름
        endPos.x = beginPos.x;
        endPos.y = buttons.Length * imageHeight;
        endPos.z = beginPos.z;
    }

    void Start() {

    }

    void Update() {

        if (transform.localPosition.y < beginPos.y) {
            transform.localPosition = beginPos;
        }

        if (transform.localPosition.y > endPos.y) {
            transform.localPosition = endPos;
        }
    }
}
