// The start: it does the engine's part (builds the scenes, runs frames) and no more.
using System.Reflection;
using EasyAR;
using Newtonsoft.Json;
using UIWidgets;
using UIWidgets.Tests;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

// The word smoke picks the accordion scene; otherwise args[0] is a dataset JSON path and args[1]
// is the clip length in seconds for the AR scene.
if (args[0] == "smoke")
{
    var accordion = Scenes.Smoke();
    Scenes.Run();
    // Prints each section's toggle name with its Open flag once the scene has run.
    accordion.Items.ForEach(item => Console.WriteLine(item.ToggleObject.name + (item.Open ? " open" : " closed")));
    return;
}
var dataset = JsonConvert.DeserializeObject<ARDataset>(File.ReadAllText(args[0]));
var downloader = new ARDatasetDownloader(dataset, p => Console.WriteLine(p.downloadedFileCount + "/" + p.totalFileCount));
var transfer = Scenes.Download(downloader);
// Prints the error, else the local store path, whose lookup also creates that folder.
Console.WriteLine(downloader.ErrorMesssage ?? AppPaths.GetLocalFileStore(dataset.id));
transfer.Dataset = dataset;
transfer.Local = downloader.ErrorMesssage == null;
var bar = Scenes.AR(double.Parse(args[1]));
// One frame, so each new component gets its Start call before the first command.
Engine.RunFrame();
// One command a line: seek moves the slider, wait runs frames, and the name of a public
// PlaySliderController method calls that method with no arguments.
for (string line; (line = Console.ReadLine()) != null; )
{
    var words = line.Split(' ');
    if (words[0] == "seek")
    {
        bar.slider.value = float.Parse(words[1]);
    }
    // wait S runs S / deltaTime frames, rounded to nearest with a half going down: wait 1 gives
    // 10, wait 0.25 gives 2.
    for (var frames = words[0] == "wait" ? double.Parse(words[1]) / Time.deltaTime : 0; frames > 0.5; frames--)
    {
        Engine.RunFrame();
    }
    typeof(PlaySliderController).GetMethod(words[0])?.Invoke(bar, null);
    Console.WriteLine("bar {0} {1}/{2}, {3} icon, {4}, camera {5}", bar.slider.gameObject.activeSelf ? "shown" : "hidden", bar.slider.value, bar.slider.maxValue,
        bar.playButton.sprite == bar.imgPlay ? "play" : "pause", bar.defaultUI.activeSelf ? "default UI" : "full screen", ARBuilder.Instance.CameraDeviceBehaviours[0].opened ? "open" : "closed");
}

public static class Scenes
{
    // Paced: a fetch takes a few frames.
    public static void Run()
    {
        // Runs frames until no coroutine remains or Application.Quit was called; a scene with no
        // coroutine therefore runs exactly one frame.
        while (Engine.RunFrame())
        {
            Thread.Sleep(10);
        }
    }

    public static ARDatasetTransfer Download(ARDatasetDownloader downloader)
    {
        Engine.LoadScene();
        var transfer = new GameObject("Transfer").AddComponent<ARDatasetTransfer>();
        transfer.StartCoroutine(downloader.DownloadToLocal());
        Run();
        return transfer;
    }

    public static PlaySliderController AR(double clipSeconds)
    {
        Engine.LoadScene();
        var bar = new GameObject("PlayBar").AddComponent<PlaySliderController>();
        bar.slider = new GameObject("Slider").AddComponent<Slider>();
        bar.playButton = new GameObject("Play").AddComponent<Image>();
        bar.fullScreenButton = new GameObject("FullScreen").AddComponent<Image>();
        bar.imgPlay = new Sprite();
        bar.imgPause = new Sprite();
        bar.imgEnterFullScreen = new Sprite();
        bar.imgExitFullScreen = new Sprite();
        bar.defaultUI = new GameObject("DefaultUI");
        bar.fullscreenUI = new GameObject("FullscreenUI");
        bar.fullscreenUI.SetActive(false);
        bar.defaultContainer = bar.defaultUI.transform;
        bar.fullscreenContainer = bar.fullscreenUI.transform;
        bar.slider.transform.SetParent(bar.defaultContainer, false);
        var target = bar.arPlayableController = new GameObject("Target").AddComponent<ARPlayableController>();
        // With zero or less, the target gets no VideoPlayer, so it reports no progress and refuses
        // full screen.
        if (clipSeconds > 0)
        {
            target.video = target.gameObject.AddComponent<VideoPlayer>();
            target.video.length = clipSeconds;
        }
        // ARBuilder.Instance is static and outlives LoadScene, so each AR scene replaces its
        // camera array.
        ARBuilder.Instance.CameraDeviceBehaviours = new[] { new CameraDeviceBehaviour() };
        return bar;
    }

    public static Accordion Smoke()
    {
        Engine.LoadScene();
        var accordion = new GameObject("Accordion").AddComponent<Accordion>();
        foreach (var name in new[] { "Overview", "Settings", "Exit" })
        {
            accordion.Items.Add(new AccordionItem { ToggleObject = new GameObject(name), ContentObject = new GameObject(name + " content"), Open = true });
        }
        // All sections start Open with active content; toggling all but the first leaves Overview
        // open and Settings and Exit closed.
        accordion.Items.Skip(1).ToList().ForEach(accordion.ToggleItem);
        var smokeTest = new GameObject("SmokeTest").AddComponent<SmokeTest>();
        // SmokeTest's accordion field is non-public, so reflection sets it before any frame runs
        // its Start.
        typeof(SmokeTest).GetField("accordion", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(smokeTest, accordion);
        return accordion;
    }
}
