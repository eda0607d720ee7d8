/*
 * Tests the map-editing tools on the Points scene, the checkpoint validator and two car helpers.
 * The constructor loads Points after the base boot and waits so the scene's objects start. Click
 * moves the mouse to screen coordinates and presses and releases the left button. Clicks at y 740
 * fall on the button strip and pick a point type; lower clicks place a point of that type on the
 * ground. Camera tests use the right button, the scroll wheel and keys, and the last tests build
 * objects with make and step frames with short waits.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ToolTests : HostTest
{
    static string Click(float x, float y) => Do("mouse " + x + " " + y, "down 0", "up 0");

    public ToolTests()
    {
        Do("load Points", "wait 0.1");
    }

    [Fact]
    public void PointToolPlacesPointsOnTheGround()
    {
        // x 50 on the strip picks the free-point type. The first ground click places FreePoint
        // itself 0.25 above the ground at the clicked spot, and the next becomes child GPoint0 to
        // its right.
        Click(50, 740);
        Click(512, 384);
        Click(600, 200);
        Transform free = Host.Named("FreePoint").transform;
        Assert.Equal(0.25f, free.position.y, 3);
        Assert.Equal(0, free.position.x, 3);
        Assert.Equal(0, free.position.z, 3);
        Assert.Equal("GPoint0", free.GetChild(0).name);
        Assert.Equal(0.25f, free.GetChild(0).position.y, 3);
        Assert.True(free.GetChild(0).position.x > 0);
    }

    [Fact]
    public void NothingIsPlacedWithoutATypeOrOnTheButtonStrip()
    {
        // Without a chosen type, ground clicks add no root objects, and neither does a strip
        // click. The strip click at x 150 still selects a type, because the next ground click
        // places HidePoint.
        int roots = EngineLoop.Roots.Count;
        Click(512, 384);
        Click(150, 740);
        Assert.Equal(roots, EngineLoop.Roots.Count);
        Click(512, 384);
        Assert.Equal(0.25f, Host.Named("HidePoint").transform.position.y, 3);
    }

    [Fact]
    public void MixedTypesKeepTheirOwnNumbers()
    {
        // Each type keeps its own count. Two top clicks give TopPoint and Toppoint0, three player
        // clicks give PlayerPos0 with PlayerPos1 and PlayerPos2 as children, and two medical
        // clicks give two separate Medical roots.
        Click(250, 740);
        Click(512, 384);
        Click(512, 300);
        Click(450, 740);
        Click(512, 384);
        Click(512, 300);
        Click(512, 200);
        Click(550, 740);
        Click(512, 384);
        Click(512, 300);
        Assert.Equal("Toppoint0", Host.Named("TopPoint").transform.GetChild(0).name);
        Transform player = Host.Named("PlayerPos0").transform;
        Assert.Equal(new[] { "PlayerPos1", "PlayerPos2" }, Enumerable.Range(0, player.childCount).Select(i => player.GetChild(i).name));
        Assert.Equal(2, EngineLoop.Roots.Count(r => r.name == "Medical"));
    }

    [Fact]
    public void DragTurnsScrollAndKeysMoveTheCamera()
    {
        Transform cam = Host.Named("Main Camera").transform;
        // A right-button drag of turn 10 2 brings the rig's yaw to 50 and the camera's pitch to
        // 35. One scroll step moves the camera 100/30 units and lowers it, and key W 1 moves the
        // rig 10 units without changing its height.
        Do("mouse 512 384", "down 1", "turn 10 2", "up 1");
        Assert.Equal(50, cam.parent.localEulerAngles.y, 2);
        Assert.Equal(35, cam.localEulerAngles.x, 2);
        Vector3 before = cam.position;
        Do("scroll 1");
        Assert.Equal(100 / 30f, Vector3.Distance(before, cam.position), 2);
        Assert.True(cam.position.y < before.y);
        before = cam.parent.position;
        Do("key W 1");
        Assert.Equal(0, cam.parent.position.y - before.y, 3);
        Assert.Equal(10, Vector3.Distance(before, cam.parent.position), 1);
    }

    [Fact]
    public void CheckPointLogsMissingPoints()
    {
        // Pos0 has top, free and hide points but no medical one, and Pos1 has only Medical, so the
        // validator reports those gaps. Adding CheckPoint with Top off and stepping a frame
        // suppresses top-point errors.
        Do("make Check/Map1/Pos0/TopPoint", "make Check/Map1/Pos0/FreePoint", "make Check/Map1/Pos0/HidePoint", "make Check/Map1/Pos1/Medical",
            "make Check/Map2", "make Check/Map3", "make Check/Map4");
        string log = Do("make Check CheckPoint");
        Assert.Contains("Pos0Medical error", log);
        Assert.DoesNotContain("Pos0Top error", log);
        Assert.Contains("Pos1Top error", log);
        Assert.Contains("Pos1Free error", log);
        Assert.Contains("Pos1Hide error", log);

        Host.Named("Check").AddComponent<CheckPoint>(c => c.Top = false);
        Assert.DoesNotContain("Top error", Do("wait 0.034"));
    }

    [Fact]
    public void CreateAudioSourceScalesVolumeAndGroupsSources()
    {
        // With SoundVolume 0.8, a source asked for at 0.5 gets 0.4, so the requested volume is
        // multiplied by the setting. Both sources go under one All Audio Sources child, and after
        // a frame step one of the two is removed.
        SetManager.Instance.SoundVolume = 0.8f;
        GameObject car = new GameObject("car");
        AudioSource looped = RCC_CreateAudioSource.NewAudioSource(car, "a", 0, 0, 0.5f, null, true, true, false);
        AudioSource spatial = RCC_CreateAudioSource.NewAudioSource(car, "b", 1, 10, 1, null, false, false, true);
        Assert.Equal(0.4f, looped.volume, 3);
        Assert.Equal(0, looped.spatialBlend);
        Assert.True(looped.isPlaying && looped.loop);
        Assert.Equal(1, spatial.spatialBlend);
        Assert.False(spatial.isPlaying);
        Transform all = car.transform.FindChild("All Audio Sources");
        Assert.Equal(1, car.transform.childCount);
        Assert.Equal(2, all.childCount);
        Do("wait 0.034");
        Assert.Equal(1, all.childCount);

        RCC_CreateAudioSource.NewHighPassFilter(looped, 3000, 2);
        // A null source is accepted without error, and the filter goes on the given source with
        // the given cutoff and resonance.
        RCC_CreateAudioSource.NewHighPassFilter(null, 3000, 2);
        AudioHighPassFilter filter = looped.GetComponent<AudioHighPassFilter>();
        Assert.Equal(3000, filter.cutoffFrequency);
        Assert.Equal(2, filter.highpassResonanceQ);
    }

    [Fact]
    public void HoodCameraTurnsInterpolationOffForOneStep()
    {
        // On Bare the camera has no Rigidbody to act on. On Hood, interpolation stays on when the
        // camera is added, is off after the next step and is back on after the one following.
        Do("make Bare RCC_HoodCamera", "make Hood Rigidbody");
        Rigidbody body = Get<Rigidbody>("Hood");
        body.interpolation = RigidbodyInterpolation.Interpolate;
        Do("make Hood RCC_HoodCamera");
        Assert.Equal(RigidbodyInterpolation.Interpolate, body.interpolation);
        Do("wait 0.034");
        Assert.Equal(RigidbodyInterpolation.None, body.interpolation);
        Do("wait 0.034");
        Assert.Equal(RigidbodyInterpolation.Interpolate, body.interpolation);
    }
}
