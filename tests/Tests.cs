/*
 * Drives ARDatasetDownloader and PlaySliderController through Scenes on the stub engine.
 * DownloadTests fetch the served sample into a fresh temporary persistentDataPath and check store
 * file counts, progress reports and error text. SceneTests step 0.1 s frames and check the bar's
 * visibility, icons, slider, camera and layout, as well as the smoke scene's timing and result.
 */
using EasyAR;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

// One engine: tests run in turn. The sample must be served (README).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DownloadTests
{
    readonly ARDataset dataset = JsonConvert.DeserializeObject<ARDataset>(File.ReadAllText("../../../../stubs/server/dataset.json"));
    readonly List<string> reports = new();

    public DownloadTests()
    {
        // xUnit makes a new instance per test, so each test starts with empty stores and an empty
        // cache.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
    }

    string Download(string id)
    {
        dataset.id = id;
        var downloader = new ARDatasetDownloader(dataset, p => reports.Add(p.downloadedFileCount + "/" + p.totalFileCount));
        Assert.True(Scenes.Download(downloader).gameObject.keptOnLoad);
        return downloader.ErrorMesssage ?? Directory.GetFiles(AppPaths.GetLocalFileStore(id)).Length + " files";
    }

    [Fact]
    public void DownloadsThenLoadsCacheFirst()
    {
        Assert.Equal("8 files", Download("first"));
        Assert.Equal("0/5", reports[0]);
        reports.Clear();
        // The first run's cache stays, so a new id expects a single 5/5 report, where the first
        // run began at 0/5.
        Assert.Equal("8 files", Download("again"));
        Assert.Equal("5/5", string.Join(" ", reports));
    }

    [Fact]
    public void OnlyARequiredFailureStopsTheRun()
    {
        // Breakages accumulate, so each later download still carries the earlier broken URLs.
        dataset.showUrl += "x";
        Assert.Equal("7 files", Download("coverless"));
        dataset.contents[1].content += "x";
        Assert.Contains("404", Download("broken"));
        Assert.False(File.Exists(AppPaths.GetLocalDatasetJsonFilePath("broken")));
        // A cache file named after the whole escaped URL, as CachedWWW makes, would exceed the
        // name length limit.
        dataset.contents[0].marker += "?" + new string('a', 300);
        Assert.Contains("too long", Download("long"));
    }

    [Fact]
    public void CancelWritesNothing()
    {
        ARDatasetDownloader downloader = null;
        // Declared first so the lambda can capture it; the first progress report cancels.
        downloader = new ARDatasetDownloader(dataset, p => downloader.Cancel());
        Scenes.Download(downloader);
        Assert.Empty(Directory.GetFiles(AppPaths.GetLocalFileStore("sample")));
    }
}

public class SceneTests
{
    readonly PlaySliderController bar = Scenes.AR(30);

    bool ShownAfter(int frames)
    {
        for (; frames > 0; frames--)
        {
            Engine.RunFrame();
        }
        return bar.slider.gameObject.activeSelf;
    }

    [Fact]
    public void PlaysSeeksHidesShowsAndGoesFullScreen()
    {
        bar.OnBtnPlay();
        // 10 frames is 1 s of play; maxValue 30000 is the 30 s clip in milliseconds.
        Assert.True(ShownAfter(10) && bar.slider.maxValue == 30000 && bar.slider.value > 0 && bar.playButton.sprite == bar.imgPause);
        bar.slider.value = 10000;
        Assert.Equal(10, bar.arPlayableController.video.time);
        // Expects the bar still shown 4.5 s after the seek and hidden by 5.5 s.
        Assert.True(ShownAfter(45) && !ShownAfter(10));
        bar.ManualSwitchShow();
        Assert.True(ShownAfter(0) && bar.playButton.sprite == bar.imgPause);
        bar.ManualSwitchShow();
        Assert.False(ShownAfter(0));
        var camera = ARBuilder.Instance.CameraDeviceBehaviours[0];
        bar.SwitchFullScreen();
        Assert.True(bar.slider.transform.parent == bar.fullscreenContainer && !camera.opened && !bar.defaultUI.activeSelf);
        bar.SwitchFullScreen();
        Assert.True(bar.slider.transform.parent == bar.defaultContainer && camera.opened && bar.defaultUI.activeSelf);
        bar.OnBtnPlay();
        Assert.Same(bar.imgPlay, bar.playButton.sprite);
    }

    [Fact]
    public void WithNoContentTheBarStaysHiddenAndFullScreenIsRefused()
    {
        var empty = Scenes.AR(0);
        Engine.RunFrame();
        empty.SwitchFullScreen();
        Assert.False(empty.slider.gameObject.activeSelf || empty.fullScreenButton.gameObject.activeSelf || empty.fullscreenUI.activeSelf);
    }

    [Fact]
    public void TogglesEachSectionButExitFiveSecondsApartThenQuits()
    {
        var accordion = Scenes.Smoke();
        var start = Time.time;
        Scenes.Run();
        // Time.time is never reset, hence the difference; 15 to 15.2 s is 150 to 152 frames.
        Assert.InRange(Time.time - start, 15f, 15.2f);
        Assert.Equal(new[] { false, true, false }, accordion.Items.Select(item => item.Open && item.ContentObject.activeSelf));
    }

    [Fact]
    public void FailsWhenOverviewIsClosed()
    {
        var accordion = Scenes.Smoke();
        accordion.ToggleItem(accordion.Items[0]);
        // Assert.Throws wants exactly UnityException. Engine.Call's reflective Invoke would wrap a
        // throw from Start or Update in TargetInvocationException, so this needs the throw to come
        // from a coroutine step, which Engine.Step runs directly.
        Assert.Equal("Overview is not active!", Assert.Throws<UnityException>(Scenes.Run).Message);
    }
}
