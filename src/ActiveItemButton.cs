/*
 * Keeps an item button enabled only while the inventory holds at least one item of the configured
 * type. Each frame it also copies the button's tinted sprite color to its other widgets, so the
 * whole button dims and brightens together.
 */
using UnityEngine;

public class ActiveItemButton : MonoBehaviour 
{
    protected UIButton button;
    protected UIWidget[] widgetList;
    protected UISprite mainSprite;
    public CRSystem.eItemCode type;

    protected virtual void Awake()
    {
        button = GetComponentInChildren<UIButton>();
        widgetList = GetComponentsInChildren<UIWidget>();
        // The tint source is the sprite on the button's tween target, which the button recolors
        // itself when its state changes.
        mainSprite = (UISprite)button.tweenTarget.GetComponent<UISprite>();
    }

    protected virtual void Start()
    {
        button.isEnabled = false;
    }

    protected virtual void Update()
    {
        int itemCount = CRSystem.GameCore.Inventory!=null?CRSystem.GameCore.Inventory.GetItemCount(type):0;

        if (!button.isEnabled && itemCount > 0)
        {
            button.isEnabled = true;
        }

        else if (button.isEnabled && itemCount == 0)
        {
            button.isEnabled = false;
        }

        foreach (UIWidget widget in widgetList)
        {
            // button target 은 brightness 와 color가 충돌해서 동기화되지 않음. 다른 widget들만 동기화 시킴.
            if (button.tweenTarget == widget.gameObject)
                continue;

            widget.color = mainSprite.color;
        }
    }

    protected virtual void OnPressed(GameObject sender)
    {
    }  
}
