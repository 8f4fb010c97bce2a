/*
 * Drives the gallery's scenes through Host with the console's text commands and checks the printed
 * screens. The static constructor writes two pictures of known size to a temporary folder and
 * points WWW_HOST at it, so picture URLs resolve to those files by path. Each test gets a new
 * Host, which resets the engine statics, while the game's static Params keeps values set by
 * earlier commands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using StbImageWriteSharp;
using UnityEngine;
using Xunit;

public class GalleryTests
{
    private readonly StringWriter output = new StringWriter();
    private readonly Host host;

    static GalleryTests()
    {
        string pictures = Directory.CreateTempSubdirectory("gallery-pictures").FullName;
        WritePicture(Path.Combine(pictures, "TJDdyV1.jpg"), 800, 600);
        WritePicture(Path.Combine(pictures, "47WLVov.jpg"), 300, 400);
        // WWW swaps a URL's scheme and host for this value, so a URL with the path /47WLVov.jpg is
        // read from this folder.
        Environment.SetEnvironmentVariable("WWW_HOST", "file://" + pictures);
    }

    public GalleryTests()
    {
        host = new Host(output);
    }

    private static void WritePicture(string path, int width, int height)
    {
        using (FileStream file = File.Create(path))
        {
            // The pixel values do not matter; only the width and height are read back, giving the
            // aspect ratio the preview uses.
            new ImageWriter().WriteJpg(new byte[width * height * 3], width, height, ColorComponents.RedGreenBlue, file, 90);
        }
    }

    private List<string> Run(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string command in commands)
        {
            host.Command(command);
        }
        // (?m) lets ^ match at each line start, and the lookahead keeps the 'scene ' marker, so
        // each piece begins with its scene line. The empty piece before the first marker is
        // dropped, and a quit or exception line stays with the screen printed before it.
        return Regex.Split(output.ToString(), "(?m)^(?=scene )").Where(s => s != "").ToList();
    }

    private static string Line(string screen, string name)
    {
        return screen.Split('\n').First(l => l.StartsWith(name + " "));
    }

    private void OpenGenre(string genreClick)
    {
        // Leaves the host on the genre's scene, which is the genre number plus 2; for example,
        // onZhivClick (genre 1) gives scene 3.
        host.Load(1);
        Run(genreClick);
    }

    [Fact]
    public void EnterHidesButtonsShowsReposAndSwapsBackground()
    {
        host.Load(0);
        string screen = Run("click onEnterButtonClick").Last();
        Assert.Contains("buttonsPanel inactive", screen);
        Assert.Contains("reposButton active", screen);
        Assert.Contains("BG active sprite nextBG", screen);
    }

    [Fact]
    public void ReposLoadsMenuOnlineAndShowsInternetPanelOffline()
    {
        host.Load(0);
        // Online, the click's frame shows the loading bar and the menu loads after it; offline,
        // the scene stays, so there is only one screen.
        List<string> screens = Run("click onReposClick");
        Assert.Contains("loadingBar active", screens[0]);
        Assert.StartsWith("scene 1", screens.Last());

        host.Load(0);
        Run("offline");
        screens = Run("click onReposClick");
        Assert.Single(screens);
        Assert.Contains("internetPanel active", screens[0]);
        Assert.StartsWith("scene 0", screens[0]);
    }

    [Fact]
    public void InternetCheckerFollowsEachReachabilityKindEveryFrame()
    {
        host.Load(1);
        Run("offline");
        Assert.False(Params.IsInternetAvailable);
        // No command sets carrier data, so it is set directly, and the check expects it to count
        // as online.
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        Run("");
        Assert.True(Params.IsInternetAvailable);
        Run("offline");
        Assert.False(Params.IsInternetAvailable);
        Run("online");
        Assert.True(Params.IsInternetAvailable);
    }

    [Theory]
    [InlineData(0, "onExitButtonClick")]
    [InlineData(0, "OnExitClick")]
    [InlineData(1, "onExitButtonClick")]
    [InlineData(3, "OnExitClick")]
    public void ExitButtonsEndTheApp(int scene, string method)
    {
        host.Load(scene);
        Run("click " + method);
        Assert.True(Application.quitCalled);
        Assert.EndsWith("quit", output.ToString().TrimEnd());
    }

    [Theory]
    [InlineData("onZhivClick", 1)]
    [InlineData("onGraphicsClick", 2)]
    [InlineData("onSculptureClick", 3)]
    [InlineData("onDPIClick", 4)]
    public void GenreButtonShowsItsSpriteAndLoadsItsScreen(string method, int genre)
    {
        host.Load(1);
        List<string> screens = Run("click " + method);
        Assert.Contains("mf_index active sprite mfSprites[" + genre + "]", screens[0]);
        Assert.Equal(genre, Params.artNumber);
        Assert.StartsWith("scene " + (genre + 2), screens.Last());
    }

    [Fact]
    public void MenuAboutClearsGenreAndEscapeGoesToStart()
    {
        host.Load(1);
        Assert.StartsWith("scene 2", Run("click onAboutClick").Last());
        Assert.Equal(-1, Params.artNumber);

        host.Load(1);
        Assert.StartsWith("scene 0", Run("key Escape").Last());
    }

    [Fact]
    public void ExhibitButtonPassesItsEntryToThePreview()
    {
        OpenGenre("click onZhivClick");
        string screen = Run("click ButtonClick exp").Last();
        Assert.Equal("https://i.imgur.com/47WLVov.jpg", Params.link);
        Assert.Equal(Params.pictures["exp"][1], Params.text);
        Assert.StartsWith("scene 7", screen);
    }

    [Fact]
    public void GenreAndAboutScreensNavigate()
    {
        // Graphics is genre 2, at scene 4; its about screen is 8, and Escape from a preview
        // returns to scene 4, not to the menu.
        OpenGenre("click onGraphicsClick");
        Assert.StartsWith("scene 8", Run("click onAboutButtonClick").Last());
        Assert.StartsWith("scene 4", Run("click onReturnClick").Last());
        Assert.StartsWith("scene 1", Run("click onReposButtonClick").Last());

        OpenGenre("click onGraphicsClick");
        Assert.StartsWith("scene 1", Run("key Escape").Last());

        OpenGenre("click onGraphicsClick");
        Run("click ButtonClick popular");
        Assert.StartsWith("scene 4", Run("key Escape").Last());
    }

    [Fact]
    public void UpdateReloadsTheSceneOnlyOnline()
    {
        OpenGenre("click onZhivClick");
        // Online, the update reloads scene 3, giving its last frame and the reload's first;
        // offline, it stays put with one screen.
        List<string> screens = Run("click OnUpdateClick");
        Assert.Equal(2, screens.Count);
        Assert.All(screens, s => Assert.StartsWith("scene 3", s));

        Run("offline");
        Assert.Single(Run("click OnUpdateClick"));
    }

    [Theory]
    [InlineData("popular", "(314.13, 235.60)", "Медер Эдуард Альбертович")]
    [InlineData("exp", "(201.94, 269.26)", "Тышлер Александр Григорьевич")]
    public void PreviewOnlineDownloadsThePictureAndSizesItByAspectRatio(string key, string size, string firstLine)
    {
        OpenGenre("click onSculptureClick");
        // Both expected sizes keep the pictures' aspect ratio: 314.13 / 235.60 ≈ 4/3, as in the
        // 800×600 file, and 201.94 / 269.26 = 3/4, as in the 300×400 file.
        string screen = Run("click ButtonClick " + key).Last();
        Assert.Contains("returnButton active sprite buttons[2]", screen);
        Assert.Contains("size " + size, Line(screen, "mainImage"));
        Assert.Contains("info active text \"" + firstLine + "\"", screen);
        Assert.Contains("loadText inactive", screen);
        Assert.Contains("internetPanel inactive", screen);
        Assert.StartsWith("scene 5", Run("click onReturnClicked").Last());
    }

    [Fact]
    public void PreviewOfflineShowsInternetPanelAndDownloadsNothing()
    {
        OpenGenre("click onZhivClick");
        Run("offline");
        string screen = Run("click ButtonClick popular").Last();
        Assert.Contains("internetPanel active", screen);
        Assert.DoesNotContain("size", Line(screen, "mainImage"));
        Assert.Contains("loadText active", screen);
    }

    [Fact]
    public void PreviewOfAMissingPictureShowsTheInternetPanelInsteadOfSizingIt()
    {
        OpenGenre("click onZhivClick");
        // The download fails, and the test expects the failure to show the internet panel with no
        // exception line anywhere in the output.
        string screen = Run("click ButtonClick memory").Last();
        Assert.Contains("internetPanel active", screen);
        Assert.DoesNotContain("size", Line(screen, "mainImage"));
        Assert.DoesNotContain("exception", output.ToString());
    }

    [Fact]
    public void PinchScalesAndPansThenOneFingerDragsUntilFingersLift()
    {
        OpenGenre("click onZhivClick");
        Run("click ButtonClick popular");
        string image = Line(Run("touch 150 100 10 -20").Last(), "mainImage");
        Assert.Contains("position (-155.70, 30.00, 0.00)", image);

        // With the fingers 100 apart and one moving by 50, the test expects scale 1.5 and x
        // shifted by 25, which is half that movement.
        image = Line(Run("touch 100 100 0 0 200 100 50 0").Last(), "mainImage");
        Assert.Contains("position (-130.70, 30.00, 0.00) scale (1.50, 1.50, 1.00)", image);

        // With one finger again, a drag by (10, -20) moves the image by exactly that much: -130.70
        // + 10 = -120.70 and 30 - 20 = 10.
        image = Line(Run("touch 150 100 10 -20").Last(), "mainImage");
        Assert.Contains("position (-120.70, 10.00, 0.00) scale (1.50, 1.50, 1.00)", image);

        // A frame with no fingers restores the position seen after the first drag and a scale of
        // (1, 1, 0), which prints because z is not 1.
        image = Line(Run("").Last(), "mainImage");
        Assert.Contains("position (-155.70, 30.00, 0.00) scale (1.00, 1.00, 0.00)", image);
    }

    [Fact]
    public void ZoomStaysBetweenOneAndThreeAndPinchWaitsForFingersToLiftAfterADrag()
    {
        OpenGenre("click onZhivClick");
        Run("click ButtonClick popular");
        // Fingers moving together from scale 1 leave the scale at 1, which Field omits from the
        // line.
        string image = Line(Run("touch 100 100 0 0 150 100 -50 0").Last(), "mainImage");
        Assert.DoesNotContain("scale", image);

        Run("touch 100 100 0 0 300 100 100 0", "touch 100 100 0 0 300 100 100 0");
        image = Line(Run("touch 100 100 0 0 300 100 100 0").Last(), "mainImage");
        Assert.Contains("scale (3.00, 3.00, 1.00)", image);

        image = Line(Run("touch 100 100 0 0 200 100 -100 0").Last(), "mainImage");
        Assert.Contains("scale (2.00, 2.00, 1.00)", image);

        // A pinch right after a one-finger drag leaves the scale at 2.
        Run("touch 150 100 10 0");
        image = Line(Run("touch 100 100 0 0 300 100 100 0").Last(), "mainImage");
        Assert.Contains("scale (2.00, 2.00, 1.00)", image);
    }

    [Fact]
    public void LoadingIndicatorTurnsClockwiseOnlyWhileActive()
    {
        host.Load(0);
        Assert.DoesNotContain("rotation", Line(Run("").Last(), "loadingBar"));

        OpenGenre("click onZhivClick");
        Run("offline");
        // The preview's loading text turns -4 degrees per frame, negative z being clockwise, so
        // two frames give -8.
        Assert.Contains("rotation (0.00, 0.00, -4.00)", Line(Run("click ButtonClick popular").Last(), "loadText"));
        Assert.Contains("rotation (0.00, 0.00, -8.00)", Line(Run("").Last(), "loadText"));
    }
}
