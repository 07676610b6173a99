/*
 * Shop listing every item in ConstData.ItemDatas. OnActive stores the close callback, shows the
 * panel and rebuilds the buttons from ItemPrefab. Closing hides the panel, then runs that
 * callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商店面板: 列出全部道具, 点击购买
/// </summary>
public class ShopPanel : MonoEnhanced
{
    [SerializeField] private Transform ItemsParent;
    [SerializeField] private GameObject ItemPrefab;
    [SerializeField] private EButton CloseButton;
    private List<GameObject> mItems;
    private Action mCallback;

    public override void Init()
    {
        base.Init();
        mItems = new List<GameObject>();
        CloseButton.SetClickEvent(OnClickClose, false);
        Disable();
    }

    public void OnActive(Action callback)
    {
        mCallback = callback;
        Enable();
        BasicExtend.DeleteAll(mItems);
        foreach (ItemData item in ConstData.ItemDatas)
        {
            EButton button = Utils.CreateGameObject<EButton>(ItemPrefab, ItemsParent, Vector3.zero);
            // Three lines: name, price and description. Taps match the first line, the name.
            button.GetComponent<Text>().text = item.ItemName + "\n价格:" + item.Price + "\n" + item.ItemDescription;
            button.GetComponent<Image>().sprite = Resources.Load<Sprite>(ConstData.ICON_IMAGE_PATH + item.ItemID);
            button.SetClickEvent(() => OnClickBuy(item), false);
            mItems.Add(button.gameObject);
        }
    }

    private void OnClickBuy(ItemData item)
    {
        // Equal money is enough. With money 10, a price of 10 buys and leaves 0; a price of 11
        // shows the message and changes nothing.
        if (SingletonMono<GamingManager>.Instance.Money < item.Price)
        {
            UIManager.Instance.ShowMessage("钱不够了!");
            return;
        }
        // The price is taken before the item is added. The list is not rebuilt, since the shop's
        // contents do not change.
        SingletonMono<GamingManager>.Instance.UpdateMoney(-item.Price);
        SingletonMono<GamingManager>.Instance.OnAddItem(item.ItemID);
    }

    private void OnClickClose()
    {
        Disable();
        mCallback();
    }
}
