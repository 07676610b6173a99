/*
 * Runs a screen transition. Awake sizes two half-screen images, records their positions and hides
 * all three images. ShowEffect fades the third image to black over one second, waits half a
 * second, and then calls OpenEyes, with the callback stored for it. Only the first instance is
 * kept; any later one destroys its GameObject.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public partial class EffectPanel : MonoEnhanced
{
    [SerializeField]
    private Image[] Images;
    private Vector2[] ImgPos;
    private System.Action mCallback;
    public static EffectPanel Instance { get; private set; }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            ImgPos = new Vector2[4];
            UIBasicExtend.Hide(Images[2]);
            // With a Screen.height of 1080, both images get height 540. Images[0] stores y -270 as
            // ImgPos[0] and 270 as ImgPos[1], and is left at 270. Images[1] stores 270 as
            // ImgPos[2] and -270 as ImgPos[3], and is left at -270.
            float h = Screen.height;
            Images[0].rectTransform.sizeDelta = new Vector2(0, h / 2);
            Images[0].rectTransform.anchoredPosition = new Vector2(0, -h / 4);
            ImgPos[0] = Images[0].rectTransform.anchoredPosition;
            ImgPos[1] = ImgPos[0];
            ImgPos[1].y = -ImgPos[1].y;
            Images[0].rectTransform.anchoredPosition = ImgPos[1];

            Images[1].rectTransform.sizeDelta = new Vector2(0, h / 2);
            Images[1].rectTransform.anchoredPosition = new Vector2(0, (h / 4));
            ImgPos[2] = Images[1].rectTransform.anchoredPosition;
            ImgPos[3] = ImgPos[2];
            ImgPos[3].y = -ImgPos[3].y;
            Images[1].rectTransform.anchoredPosition = ImgPos[3];

            UIBasicExtend.Hide(Images[1]);
            UIBasicExtend.Hide(Images[0]);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public void ShowEffect(System.Action callback)
    {
        mCallback = callback;
        UIBasicExtend.Show(Images[2]);
        Images[2].color = new Color(0, 0, 0, 0);
        Images[2].DOColor(new Color(0, 0, 0, 1), 1).OnComplete(WaitAndOpen);
    }

    void WaitAndOpen()
    {
        this.StartCoroutineDelay(0.5f, OpenEyes);
    }
}
