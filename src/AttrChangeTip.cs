/*
 * Shows one short text tip at a time. Each SetMsg plays sound 1 and restores full opacity, then
 * waits `time` seconds and fades out over another `time` seconds, so a call with 2 keeps the tip
 * opaque for 2 s and then fades it for 2 s.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AttrChangeTip : MonoEnhanced
{
    [SerializeField]
    private Text Msg;
    private Color DefaultColor;
    private Color TransparentColor;

    public static AttrChangeTip Instance { get; private set; }

    public override void Init()
    {
        base.Init();
        DefaultColor = Msg.color;
        // TransparentColor keeps the default tint with alpha set to zero, so the fade changes only
        // opacity.
        TransparentColor = DefaultColor;
        TransparentColor.a = 0;
        Instance = this;
        Disable();
    }

    public void SetMsg(string msg,float time)
    {
        Enable();
        SingletonMono<AudioManager>.Instance.PlaySound(1);
        // 取消上一条提示的等待和淡出
        StopAllCoroutines();
        Msg.DOKill();
        Msg.color = DefaultColor;
        Msg.text = msg;
        this.StartCoroutineDelay(time, () =>
        {
            Msg.DOColor(TransparentColor, time);
        });
    }
}
