/*
 * Shows an ending as pages the player clicks through. ShowEnding loads the ending's sprite and its
 * text pages and shows the first page. Each pointer-down moves on one page. After the last page,
 * the title and restart button appear and the text background hides. Restart disables the panel,
 * switches the UI to 0 and resets the game through GamingManager. Clicks rely on ShowEnding having
 * set mContentData first.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EndingPanel : MonoEnhanced,IPointerDownHandler
{
    [SerializeField]
    private EButton RestartButton;
    [SerializeField]
    private Text DescriptionText;
    [SerializeField]
    private Text TitleText;
    [SerializeField]
    private Image EndingImg;
    [SerializeField]
    private Image DesBg;
    private int ContentIndex;
    private EndingData mData;
    private EndingContentData mContentData;
    
    public override void Init()
    {
        base.Init();
        RestartButton.SetClickEvent(OnClickRestartButton, false);
        Disable();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // With three pages, clicks move ContentIndex to 1 and then 2. The third click makes it 3,
        // which shows the title; any further click takes the same branch.
        ContentIndex++;
        if (ContentIndex >= mContentData.Contents.Count)
        {
            RestartButton.gameObject.Show();
            TitleText.gameObject.Show();
            TitleText.text = mData.EndingName;
            DesBg.Hide();
            return;
        }
        DescriptionText.text = mContentData.Contents[ContentIndex];
    }


    public void ShowEnding(EndingData endingData)
    {
        Enable();
        DesBg.Show();
        RestartButton.gameObject.Hide();
        TitleText.gameObject.Hide();
        EndingImg.sprite = Resources.Load<Sprite>(string.Concat("Images/Ending/", endingData.EndingID));
        EndingImg.SetNativeSize();
        mContentData = ConstData.GetEndingContentData(endingData.EndingID);
        mData = endingData;
        ContentIndex = 0;
        DescriptionText.text = mContentData.Contents[ContentIndex];
    }
    private void OnClickRestartButton()
    {
        Disable();
        UIManager.Instance.SwitchUI(0);
        mData = null;
        SingletonMono<GamingManager>.Instance.ResetGame();
    }
}
