using EasyAR;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
#if UNITY_5_3_OR_NEWER
using UnityEngine.SceneManagement;
#endif

public class PlaySliderController : MonoBehaviour
{
    public Slider slider;
    public Image playButton;
    public Sprite imgPlay;
    public Sprite imgPause;
    public Image fullScreenButton;
    public Sprite imgEnterFullScreen;
    public Sprite imgExitFullScreen;
    public ARPlayableController arPlayableController;
    public RectTransform defaultContainer;
    public RectTransform fullscreenContainer;
    public GameObject defaultUI;
    public GameObject fullscreenUI;
    private PlayProgress lastProgress;
    private bool fullscreen;

    public float showDuration = 5f; // 显示持续时间
    private float lastShowTime = -1f; // 上次显示时间

    void Start()
    {
        slider.onValueChanged.AddListener(OnSliderValueChanged);
    }

    // Update is called once per frame
    void Update()
    {
        RefreshSlider();

        if(arPlayableController.IsPlaying())
        {
            playButton.sprite = imgPause;
        }else
        {
            playButton.sprite = imgPlay;
        }

        if(arPlayableController.CanSetFullScreen())
        {
            fullScreenButton.gameObject.SetActive(true);
            fullScreenButton.sprite = fullscreen ? imgExitFullScreen : imgEnterFullScreen;
        }else
        {
            fullScreenButton.gameObject.SetActive(false);
        }

    }

    bool RefreshSlider()
    {
        var progress = arPlayableController.GetProgress();
        if(progress != null && lastProgress == null)
        {
            ShowForAWhile();
        }
        lastProgress = progress;
        if(progress == null)
        {
            Hide();
            return false;
        }
        if (Time.time - lastShowTime > showDuration && lastShowTime > 0)
        {
            Hide();
        }
        slider.onValueChanged.RemoveAllListeners();
        slider.maxValue = progress.Duration;
        slider.value = progress.Position;
        slider.onValueChanged.AddListener(OnSliderValueChanged);
        return true;
    }

    public void OnSliderValueChanged(float value)
    {
        arPlayableController.SeekCurrent((int)value);
        lastShowTime = Time.time;
    }

    public void OnBtnPlay()
    {
        if (arPlayableController.IsPlaying())
        {
            arPlayableController.Pause();
            playButton.sprite = imgPlay;
        }
        else
        {
            arPlayableController.Play();
            playButton.sprite = imgPause;
        }
        lastShowTime = Time.time;
    }

    public void ManualSwitchShow()
    {
        bool show = slider.gameObject.activeSelf;
        Debug.LogFormat("ManualSwitchShow {0}", show);
        if (!show && lastProgress != null)
        {
            Debug.Log("ManualSwitchShow Show");
            ShowForAWhile();
        }
        else if(show)
        {
            Debug.Log("ManualSwitchShow Hide");
            Hide();
        }
    }

    public void SwitchFullScreen()
    {
        bool tofullscreen = !fullscreen;
        if (!arPlayableController.SetFullScreen(tofullscreen)) { return; }
        fullscreen = tofullscreen;
        if(fullscreen)
        {
            slider.transform.SetParent(fullscreenContainer, false);
            ARBuilder.Instance.CameraDeviceBehaviours[0].Close();
        }else
        {
            slider.transform.SetParent(defaultContainer, false);
            ARBuilder.Instance.CameraDeviceBehaviours[0].OpenAndStart();
        }
        defaultUI.SetActive(!fullscreen);
        fullscreenUI.SetActive(fullscreen);
    }

    private void ShowForAWhile()
    {
        lastShowTime = Time.time;
        slider.gameObject.SetActive(true);
        if (arPlayableController.IsPlaying())
        {
            playButton.sprite = imgPause;
        }
        else
        {
            playButton.sprite = imgPlay;
        }
    }

    private void Hide()
    {
        slider.gameObject.SetActive(false);
    }
}
