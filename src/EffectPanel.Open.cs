/*
 * Reveals the screen after a blackout. The callback runs first while the screen is covered, then
 * Images[0] and Images[1] slide from ImgPos[0] and ImgPos[2] to ImgPos[1] and ImgPos[3], and
 * Images[2] is hidden.
 */
using DG.Tweening;

public partial class EffectPanel
{
    /// <summary>
    /// 黑屏后执行回调, 再像睁眼一样由两半图片分开打开画面
    /// </summary>
    private void OpenEyes()
    {
        mCallback?.Invoke();
        UIBasicExtend.Show(Images[0]);
        UIBasicExtend.Show(Images[1]);
        Images[0].rectTransform.anchoredPosition = ImgPos[0];
        Images[1].rectTransform.anchoredPosition = ImgPos[2];
        UIBasicExtend.Hide(Images[2]);
        Images[0].rectTransform.DOAnchorPos(ImgPos[1], 1);
        // Only this tween's completion hides both halves; both tweens last one second, so this
        // also covers the first.
        Images[1].rectTransform.DOAnchorPos(ImgPos[3], 1).OnComplete(() =>
        {
            UIBasicExtend.Hide(Images[0]);
            UIBasicExtend.Hide(Images[1]);
        });
    }
}
