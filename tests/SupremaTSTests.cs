/*
 * Tests SupremaTS's scanner count, capture, enrollment and identification against a sensor that
 * reads whatever image the FINGER_IMAGE environment variable names. Each test gets its own
 * temporary folder and random database name, and Dispose removes both and clears the variable.
 * PutFinger must run before any call that needs a finger. Stripe images of different widths act as
 * different fingers.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SupremaCom;
using Xunit;

/// <summary>
/// Through SupremaTS and the scanner SDK stand-in, whose scanner reads the image named by FINGER_IMAGE.
/// </summary>
public class SupremaTSTests : IDisposable
{
    readonly SupremaTS suprema = new SupremaTS();
    /// <summary>
    /// xUnit builds a new instance per test, so every test gets a fresh folder and database name.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "suprema-" + Guid.NewGuid().ToString("N"));
    readonly string db = "FingerTest" + Guid.NewGuid().ToString("N");

    public SupremaTSTests()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        // Clearing the variable removes the finger, which ScannersCountFollowsTheSensor relies on
        // when it expects zero scanners.
        Environment.SetEnvironmentVariable("FINGER_IMAGE", null);
        Directory.Delete(dir, true);
        File.Delete(db + ".txt");
    }

    /// <summary>Puts a finger on the sensor: an image of stripes of the given width.</summary>
    void PutFinger(int stripe)
    {
        string path = Path.Combine(dir, stripe + ".png");
        using (var bitmap = new Bitmap(64, 64))
        {
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                // Black bars start every 2 * stripe pixels: with stripe 4 there are eight bars (x
                // = 0, 8, …, 56), with stripe 16 only two (x = 0, 32).
                for (int x = 0; x < 64; x += 2 * stripe)
                    g.FillRectangle(Brushes.Black, x, 0, stripe, 64);
            }
            bitmap.Save(path, ImageFormat.Png);
        }
        Environment.SetEnvironmentVariable("FINGER_IMAGE", path);
    }

    /// <summary>Enroll, with its message box between the two captures dismissed.</summary>
    string Enroll(string database, bool isInsert, string userId, int fingerIndex, string memo)
    {
        // Ticks fire only while a message loop runs, which the enrollment message box provides.
        // Every 200 ms, each open form is closed so the box cannot block the test.
        using (var timer = new Timer { Interval = 200 })
        {
            timer.Tick += (sender, e) =>
            {
                // ToList copies the collection first, because closing a form changes OpenForms
                // during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    form.Close();
            };
            timer.Start();
            return suprema.Enroll("localhost", "WIN", "", "", database, isInsert, userId, fingerIndex, memo);
        }
    }

    string Identify()
    {
        return suprema.Identify("localhost", "WIN", "", "", db);
    }

    [Fact]
    public void ScannersCountFollowsTheSensor()
    {
        Assert.Equal(0, suprema.ScannersCount());
        PutFinger(4);
        Assert.Equal(1, suprema.ScannersCount());
    }

    [Fact]
    public void CaptureSavesAJpeg()
    {
        PutFinger(4);
        string path = Path.Combine(dir, "capture.jpg");
        Assert.Equal("true", suprema.Capture(path));
        using (Image image = Image.FromFile(path))
            Assert.Equal(ImageFormat.Jpeg.Guid, image.RawFormat.Guid);
    }

    [Fact]
    public void EnrolledFingerIsIdentified()
    {
        PutFinger(4);
        Assert.Equal("true", Enroll(db, true, "u7", 3, "first"));
        Assert.Equal("true", Identify());
        // The first record in a fresh database gets serial 1.
        Assert.Equal(1, suprema.RetSerialId);
        Assert.Equal("u7", suprema.RetUserId);
        Assert.Equal(3, suprema.RetFingerIndex);
        Assert.Equal("first", suprema.RetMemo);
    }

    [Fact]
    public void ReEnrolledFingerGetsTheNewTemplatesAndMemo()
    {
        PutFinger(4);
        Enroll(db, true, "u7", 3, "first");
        PutFinger(8);
        // With isInsert false the existing record is updated, so serial 1 remains and now matches
        // the stripe-8 finger.
        Assert.Equal("true", Enroll(db, false, "u7", 3, "second"));
        Assert.Equal("true", Identify());
        Assert.Equal(1, suprema.RetSerialId);
        Assert.Equal("second", suprema.RetMemo);
    }

    [Fact]
    public void AnotherFingerIsNotFound()
    {
        PutFinger(4);
        Enroll(db, true, "u7", 3, "first");
        PutFinger(16);
        Assert.Equal("Not Found!", Identify());
    }

    [Fact]
    public void ErrorAnswers()
    {
        Assert.Equal("Scanner Not Found", suprema.Capture(""));
        PutFinger(4);
        Assert.Equal("Cant Open DB", Enroll("", true, "u7", 3, ""));
        // The earlier failed enroll added nothing, so the database is empty.
        Assert.Equal("Table Is Empty", Identify());
    }
}
