/*
 * Exercises the capture page: recording clips by holding on the viewport, the guided first-run
 * tutorial, the Next preview, drafts, import, undo, and leaving with or without clips. The helpers
 * open the page, hold for a given number of milliseconds, and read the progress bar value or the
 * recording files from the screen or the data folder. Preview follows the MediaElement source on
 * the preview screen to the file it plays, and Clips counts the per-clip header lines in that
 * file. Clip counts are therefore checked against what the camera wrote, not against the screen.
 */
using System.Globalization;
using System.Text.RegularExpressions;

namespace App.Tests;

public class CaptureTests
{
    /// <summary>Signs in as alice, opens the capture page from Home and skips the first-run tutorial.</summary>
    static string OpenCapture(AppRun app)
    {
        app.SignIn();
        app.Do("tap btnCapture");
        // Skipping the tutorial leaves the ordinary capture view that the other tests work with.
        app.Do("tap Tap_SkipTutorial");
        return app.Show();
    }

    static string Hold(AppRun app, int ms)
    {
        // A press, a wait of ms milliseconds and a release record one clip; the returned screen
        // shows the progress after it.
        app.Do("press Viewport_PointerPressed");
        app.Do("wait " + ms);
        app.Do("release Viewport_PointerReleased");
        return app.Show();
    }

    static double Progress(string screen) =>
        double.Parse(Regex.Match(screen, @"ProgressBar #Progress value=([\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture);

    static string[] RecordingFiles(AppRun app) =>
        Directory.GetFiles(Path.Combine(app.AppData, "LocalState", "Recording"));

    /// <summary>The file the preview plays, as the stand-in camera wrote it: one recording a clip.</summary>
    static string[] Preview(AppRun app)
    {
        var screen = app.Show();
        Assert.Contains("PreviewCaptureView", screen);
        var source = Regex.Match(screen, @"MediaElement #Player src=(\S+) Playing").Groups[1].Value;
        // The source is a file URI, and LocalPath turns it into a path that File can read.
        return File.ReadAllLines(new Uri(source).LocalPath);
    }

    /// <summary>
    /// Each clip in the played file starts with a line naming the back camera, so counting those
    /// lines gives the number of clips.
    /// </summary>
    static int Clips(string[] preview) => preview.Count(l => l.StartsWith("stand-in recording: camera=camera-back"));

    [Fact]
    public async Task GuidedTutorialRecordsThreeClips_HoldReleaseHoldPastTwoSeconds_NextPreviewsTheWholeVine()
    {
        await using var service = new Service();
        using var app = new AppRun(service);
        app.SignIn();
        app.Do("tap btnCapture");
        // Accepting the tutorial instead of skipping it puts its first prompt on screen.
        app.Do("tap Tap_TutorialOK");
        Assert.Contains("\"Hold your finger on the screen to record your first clip.\"", app.Show());
        // In tutorial mode, three holds of 2.4 to 2.6 seconds each are expected to give three
        // clips and move on to the preview.
        Hold(app, 2400);
        Hold(app, 2400);
        Hold(app, 2600);
        Assert.Equal(3, Clips(Preview(app)));
        app.Do("tap btnBack");
        app.Do("tap Cancel_Click");
        // Cancelling and answering 2 discards the vine; reopening capture then shows no tutorial
        // and zero progress.
        app.Do("answer 2");
        app.Do("tap btnCapture");
        var screen = app.Show();
        Assert.Contains("CaptureView", screen);
        Assert.DoesNotContain("Tap_SkipTutorial", screen);
        Assert.Equal(0, Progress(screen));

        // A 600 ms hold gives some progress but no Next button, while a further 1600 ms, 2200 ms
        // in all, brings Next in.
        screen = Hold(app, 600);
        var first = Progress(screen);
        Assert.True(first > 0);
        Assert.DoesNotContain("\"Next\"", screen);

        screen = Hold(app, 1600);
        Assert.True(Progress(screen) > first);
        Assert.Contains("AppBarButton \"Next\" (Next_Click)", screen);

        app.Do("tap Next_Click");
        // The preview joins only the two clips recorded since the discard.
        Assert.Equal(2, Clips(Preview(app)));

        // Back from the preview keeps the clips, so one more hold adds a third clip to the next
        // preview.
        app.Do("tap btnBack");
        Assert.Contains("AppBarButton \"Next\"", app.Show());
        Hold(app, 600);
        app.Do("tap Next_Click");
        Assert.Equal(3, Clips(Preview(app)));
    }

    [Fact]
    public async Task StartFromTheCaptureTileOpensCaptureOverHomeAfterSignIn()
    {
        await using var service = new Service();
        // The CapturePage argument asks for capture at start; with no session the sign-in form
        // comes first, and after sign-in capture opens over Home.
        using var app = new AppRun(service, argument: "CapturePage");
        app.Do("wait 1200");
        Assert.Contains("TextBox #txtEmail", app.Show());
        var screen = app.SignIn();
        Assert.Contains("LandingPage", screen);
        Assert.Contains("CaptureView", screen);
        app.Do("tap Tap_SkipTutorial");
        Hold(app, 500);
        app.Do("tap Cancel_Click");
        // Leaving with a clip asks whether to save, and answering 2 returns to Home with capture
        // closed.
        Assert.Contains("Dialog \"Vine\" \"Save this vine for later?\"", app.Show());
        app.Do("answer 2");
        screen = app.Show();
        Assert.Contains("Home", screen);
        Assert.DoesNotContain("CaptureView", screen);
    }

    [Fact]
    public async Task SavedForLaterTheDraftReopensFromDrafts_ImportAddsAPickedFile()
    {
        await using var service = new Service();
        using var app = new AppRun(service);
        OpenCapture(app);
        var recorded = Progress(Hold(app, 800));
        // Back with a clip asks to save, and answering 1 keeps the clip as a draft.
        app.Do("back");
        app.Do("answer 1");
        Assert.Contains("Home", app.Show());

        app.Do("tap btnCapture");
        var screen = app.Show();
        // The new capture starts empty while the drafts button counts the one saved draft.
        Assert.Equal(0, Progress(screen));
        Assert.Contains("Button \"1\" (Drafts_Click)", screen);
        app.Do("tap Drafts_Click");
        screen = app.Show();
        Assert.Contains("DraftsView", screen);
        Assert.Contains("\"1 clips, ", screen);

        app.Do("select lstDrafts 0");
        screen = app.Show();
        Assert.Contains("CaptureView", screen);
        var reopened = Progress(screen);
        // Reopening the draft restores at least the progress recorded before and offers Undo.
        Assert.True(reopened >= recorded);
        Assert.Contains("Button \"Undo\" (btnUndo_Click)", screen);

        var video = Path.Combine(app.AppData, "picked.mp4");
        // The picked file has the same header line as a recording plus elapsed-ms=1500, and
        // importing it is expected to add 25 to the progress.
        File.WriteAllText(video, "stand-in recording: camera=camera-back size=auto rotation=0 effects=none\nelapsed-ms=1500\n");
        app.Do("pick " + video);
        app.Do("tap btnImport_Click");
        app.Do("tap btnPick");
        screen = app.Show();
        Assert.Contains("CaptureView", screen);
        Assert.InRange(Progress(screen) - reopened, 24.9, 25.1);
        Assert.Contains("AppBarButton \"Next\"", screen);
    }

    [Fact]
    public async Task UndoFirstMarksTheLastClipThenRemovesIt()
    {
        await using var service = new Service();
        using var app = new AppRun(service);
        OpenCapture(app);
        var first = Progress(Hold(app, 600));
        var both = Progress(Hold(app, 600));

        // The first Undo tap only marks the last clip, which shows as the undo rectangle; the
        // second tap, made through the viewport, removes it and leaves progress between the
        // one-clip and two-clip values.
        app.Do("tap btnUndo_Click");
        var screen = app.Show();
        Assert.Contains("Border #UndoTimeRectangle", screen);
        Assert.Contains("MediaElement #MediaElement src= Playing", screen);

        app.Do("tap Viewport_Tapped/btnUndo_Click");
        screen = app.Show();
        Assert.DoesNotContain("UndoTimeRectangle", screen);
        Assert.True(Progress(screen) < both);
        Assert.True(Progress(screen) >= first);
        Assert.Contains("Button \"Undo\" (btnUndo_Click)", screen);
    }

    [Fact]
    public async Task LeavingAsksOnlyWithClips_DiscardDeletesThem()
    {
        await using var service = new Service();
        using var app = new AppRun(service);
        OpenCapture(app);
        app.Do("back");
        // With no clips, back leaves without any dialog.
        Assert.DoesNotContain("Dialog", app.Show());

        app.Do("tap btnCapture");
        Hold(app, 500);
        Assert.NotEmpty(RecordingFiles(app));
        app.Do("back");
        var screen = app.Show();
        Assert.Contains("Dialog \"Vine\" \"Save this vine for later?\"", screen);
        Assert.Contains("(1) Save for later", screen);
        Assert.Contains("(2) Discard", screen);

        app.Do("answer 2");
        Assert.Contains("Home", app.Show());
        // Discard deletes the recording files and keeps no draft, so the drafts button shows 0 and
        // is disabled.
        Assert.Empty(RecordingFiles(app));
        app.Do("tap btnCapture");
        Assert.Contains("Button \"0\" [disabled] (Drafts_Click)", app.Show());
    }
}
