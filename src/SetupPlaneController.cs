/*
 * Keeps the settings panel in step with the saved member flags for notifications, music and sound.
 * Each time the panel is enabled it copies those flags onto the check marks, toggle buttons and
 * audio sources. The toggle methods flip one stored flag and apply the matching visual or audio
 * change straight away. Every method does nothing while GameInfo.memberInfo is null. The tutorial
 * action shows a mark and starts a timed coroutine that hides it again.
 */
using UnityEngine;
using System.Collections;

public class SetupPlaneController : MonoBehaviour
{
    public GameObject informgou;
    public GameObject tutorialgou;
    public GameObject bgCover;
    public UIStateToggleBtn musicBtn;
    public UIStateToggleBtn soundBtn;
    public AudioSource backgroundMusic;
    public AudioSource buttonClickSound;
    public AudioSource buyClickSound;
    void OnEnable()
    {
        InitSetupSetting();
    }
    public void InitSetupSetting()
    {
        if (GameInfo.memberInfo != null)
        {
            // Resets the cover and hides the tutorial mark, so a half-finished tutorial animation
            // does not survive the panel being reopened.
            bgCover.transform.localPosition = new Vector3(0, 0, 0);
            tutorialgou.transform.localScale = new Vector3(0, 0, 0);
            if (GameInfo.memberInfo.informState)
            {
                informgou.transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                informgou.transform.localScale = new Vector3(0, 0, 0);
            }
            if (GameInfo.memberInfo.musicState)
            {
                // Toggle state 0 stands for on and 1 for off, both here and for the sound button
                // below.
                musicBtn.SetToggleState(0);
                backgroundMusic.gameObject.active = true;
            }
            else
            {
                musicBtn.SetToggleState(1);
                backgroundMusic.gameObject.active = false;
            }
            if (GameInfo.memberInfo.soundState)
            {
                soundBtn.SetToggleState(0);
                // Sound is muted through volume rather than by deactivating the object, unlike
                // music, so both click sources stay active.
                buttonClickSound.volume = 1;
                buyClickSound.volume = 1;
            }
            else
            {
                soundBtn.SetToggleState(1);
                buttonClickSound.volume = 0;
                buyClickSound.volume = 0;
            }
        }
    }
    private void InFormSetting()
    {
        if (GameInfo.memberInfo != null)
        {
            GameInfo.memberInfo.informState = !GameInfo.memberInfo.informState;
            if (GameInfo.memberInfo.informState)
            {
                informgou.transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                informgou.transform.localScale = new Vector3(0, 0, 0);
                // Turning notifications off also cancels any that are already scheduled.
                Notifications.CancelNotificationWithoutAlert();
            }
        }
    }
    private void TutorialSetting()
    {
        if (GameInfo.memberInfo != null)
        {
            GameInfo.memberInfo.tutorialState = true;
            // Moving the cover to z = -1 brings it in front while the mark is shown;
            // ITutorialSetting moves it back to 0.
            bgCover.transform.localPosition = new Vector3(0, 0, -1);
            iTween.Stop(tutorialgou);
            iTween.ScaleTo(tutorialgou, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
            // Stopping by name before restarting resets the 2 second timer, so a second tap cannot
            // be hidden early by the first tap's coroutine.
            StopCoroutine("ITutorialSetting");
            StartCoroutine("ITutorialSetting");
        }
    }
    IEnumerator ITutorialSetting()
    {
        yield return new WaitForSeconds(2f);
        iTween.ScaleTo(tutorialgou, new Vector3(0, 0, 0), 0.5f);
        yield return new WaitForSeconds(0.5f);
        bgCover.transform.localPosition = new Vector3(0, 0, 0);
    }
    private void BackgroundMusicSetting()
    {
        if (GameInfo.memberInfo != null)
        {
            GameInfo.memberInfo.musicState = !GameInfo.memberInfo.musicState;
            backgroundMusic.gameObject.active = GameInfo.memberInfo.musicState;
        }
    }
    private void SoundSetting()
    {
        if (GameInfo.memberInfo != null)
        {
            // The volumes are set from the old flag before it is flipped, so they end up matching
            // the new state: a flag of true gives volume 0 and becomes false.
            if (GameInfo.memberInfo.soundState)
            {
                buttonClickSound.volume = 0;
                buyClickSound.volume = 0;
            }
            else
            {
                buttonClickSound.volume = 1;
                buyClickSound.volume = 1;
            }
            GameInfo.memberInfo.soundState = !GameInfo.memberInfo.soundState;
        }
    }
}
