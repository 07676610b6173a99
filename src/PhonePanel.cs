/*
 * Lists the items the player holds. OnActive stores the back callback, shows the panel and
 * rebuilds one button per ItemSaveData from ItemPrefab. Using an item applies its effects through
 * GamingManager and rebuilds the list, so changed counts show at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 手机面板: 列出持有的道具及数量, 点击使用
/// </summary>
public class PhonePanel : MonoEnhanced
{
    [SerializeField] private Transform ItemsParent;
    [SerializeField] private GameObject ItemPrefab;
    [SerializeField] private EButton BackButton;
    private List<GameObject> mItems;
    private Action mCallback;

    public override void Init()
    {
        base.Init();
        mItems = new List<GameObject>();
        // The lambda reads mCallback at click time, so the latest OnActive's callback runs. Back
        // does not hide this panel itself; the callback has to.
        BackButton.SetClickEvent(() => mCallback(), false);
        Disable();
    }

    public void OnActive(Action callback)
    {
        mCallback = callback;
        Enable();
        ShowItems();
    }

    private void ShowItems()
    {
        // Old buttons are destroyed and the list is cleared first, so repeated openings and uses
        // never stack duplicates.
        BasicExtend.DeleteAll(mItems);
        foreach (ItemSaveData saveData in SingletonMono<GamingManager>.Instance.ItemSaveDatas)
        {
            ItemData item = ConstData.GetItem(saveData.ItemID);
            EButton button = Utils.CreateGameObject<EButton>(ItemPrefab, ItemsParent, Vector3.zero);
            // The text is "name\n数量:count"; the first line is the item name, so a tap by name
            // matches it.
            button.GetComponent<Text>().text = item.ItemName + "\n数量:" + saveData.Count;
            button.GetComponent<Image>().sprite = Resources.Load<Sprite>(ConstData.ICON_IMAGE_PATH + item.ItemID);
            button.SetClickEvent(() => OnClickUse(item), false);
            mItems.Add(button.gameObject);
        }
    }

    //使用道具
    private void OnClickUse(ItemData item)
    {
        // The item is consumed before its health, mental and hair values are applied.
        SingletonMono<GamingManager>.Instance.OnUseItem(item.ItemID);
        SingletonMono<GamingManager>.Instance.UpdateHealth(item.Health);
        SingletonMono<GamingManager>.Instance.UpdateMental(item.Mental);
        SingletonMono<GamingManager>.Instance.UpdateHair(item.Hair);
        ShowItems();
    }
}
