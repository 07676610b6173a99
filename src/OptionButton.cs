/*
 * A clickable option that forwards to GamingPanel. Fixed buttons fetch their data from
 * EventManager by the serialized OptionID in SetPanel. Place buttons receive data, slot and mode
 * through SetData. A click calls the panel's dynamic or fixed handler with this button's rect.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 选项按钮: 固定按钮带选项ID, 场所按钮由SetData创建
/// </summary>
public class OptionButton : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] private int OptionID;
    [SerializeField] private Text NameText;
    private OptionData mData;
    private GamingPanel mPanel;
    /// <summary>
    /// Slot index, passed on to the panel only for dynamic buttons.
    /// </summary>
    private int mPosId;
    private bool mIsDynamic;

    //固定按钮
    public void SetPanel(GamingPanel panel)
    {
        mPanel = panel;
        // OptionID must already hold a valid ID when SetPanel runs, since the data and label come
        // from it.
        mData = SingletonMono<EventManager>.Instance.GetOptionData(OptionID);
        NameText.text = mData.OptionName;
        mIsDynamic = false;
    }

    //场所按钮
    public void SetData(OptionData data, GamingPanel panel, int posId, bool isDynamic)
    {
        mData = data;
        mPanel = panel;
        mPosId = posId;
        mIsDynamic = isDynamic;
        NameText.text = data.OptionName;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        RectTransform rect = GetComponent<RectTransform>();
        if (mIsDynamic)
        {
            mPanel.OnClickOption(mData, rect, mPosId);
        }
        else
        {
            mPanel.OnClickOptionFixed(mData, rect);
        }
    }
}
