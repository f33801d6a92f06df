/*
 * Places turrets, visual effects and level-editing helpers into a level where enemies are already
 * walking, then checks how they behave over simulated frames. Walking prepares each test; a spawn
 * command then drops an object at the given coordinates, and Spawned fetches its component.
 * Assertions read component fields as well as the text that Session.Run returns for show and
 * objects commands. Several expected values are frame counts or coin totals tied to the campaign 1
 * level.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Turrets, effects and the level tools, placed into a running level with spawn.</summary>
public class ToolTests
{
    static Session Walking()
    {
        // Uses campaign "1"; the 150 frames after Ready put enemies on the path before anything is
        // spawned.
        Session session = Session.Campaign("1");
        session.Run("load PlayScene", "frames 10", "click Ready", "frames 150");
        return session;
    }

    /// <summary>
    /// Returns the first active object carrying T. First throws when there is none, which fails the
    /// test.
    /// </summary>
    static T Spawned<T>() where T : Component => Engine.ActiveObjects.Select(o => o.GetComponent<T>()).First(c => c != null);

    [Fact]
    public void FinalTurretShootsTheEnemyNearestItsPathEndAndItsKillPays()
    {
        Session session = Walking();
        // At -450 -60 more than one enemy lies within 250 units, which the next assert requires
        // before checking target choice.
        session.Run("spawn finalTurret -450 -60", "frames 1");
        finalTurretScript turret = Spawned<finalTurretScript>();
        walkScript[] inRange = Session.Enemies().Where(e => Vector2.Distance(e.transform.position, turret.transform.position) <= 250).ToArray();
        Assert.True(inRange.Length > 1);
        // Among the enemies in range, the target is the one closest to the last point of its own
        // path, not the one closest to the turret.
        Assert.Same(inRange.OrderBy(e => Vector2.Distance(e.transform.position, e.myPath[e.myPath.Length - 1])).First().gameObject, turret.myTarget);

        System.Collections.Generic.HashSet<myBulletScript> bullets = new System.Collections.Generic.HashSet<myBulletScript>();
        // Bullets may be destroyed on hit, so each frame's live bullets are collected into a set.
        // Over 40 frames exactly two are fired, each dealing 40.
        for (int frame = 0; frame < 40; frame++)
        {
            session.Run("frames 1");
            foreach (GameObject o in Engine.ActiveObjects) if (o.GetComponent<myBulletScript>() != null) bullets.Add(o.GetComponent<myBulletScript>());
        }
        Assert.Equal(2, bullets.Count);
        Assert.All(bullets, b => Assert.Equal(40, b.myDamage));
        Vector3 toTarget = turret.myTarget.transform.position - turret.transform.position;
        // The angle is atan2 in degrees, shifted by 270 and wrapped. A target straight to the
        // right (0°) gives 270; one straight above (90°) gives 0.
        Assert.Equal((Mathf.Atan2(toTarget.y, toTarget.x) * Mathf.Rad2Deg + 270) % 360, turret.myAngle, 0);
        float aimed = turret.myAngle;
        session.Run("frames 1");
        // One more frame applies the aim: the direction object's rotation is Euler z = 180 minus
        // the angle.
        Assert.Equal(Quaternion.Euler(new Vector3(0, 0, 180 - aimed)).z, turret.myDirectionObj.transform.rotation.z, 3);

        GameObject first = turret.myTarget;
        // FramesUntil steps at most 200 frames; the Unity null comparison becomes true once the
        // first target is destroyed.
        Assert.True(session.FramesUntil(() => first == null, 200));
        // 300 starting coins plus 10 for the kill.
        Assert.Equal(310, GameObject.Find("GameManager").GetComponent<gameManagerScript>().totalCoinsAvailable);
        Assert.Contains("$ : 310", session.Run("frames 1", "show"));
    }

    [Fact]
    public void TwoBulletsHittingOneEnemyInAFramePayItsCoinsOnce()
    {
        Session session = Walking();
        walkScript enemy = Session.Enemies().First();
        // 30 health means a single 40-damage bullet is enough to kill.
        enemy.myHealth = 30;
        string at = enemy.transform.position.x + " " + enemy.transform.position.y;
        // Both bullets spawn on the enemy and are aimed at it, so both land in the same frame.
        // Coins must still rise by one reward only, from 300 to 310.
        session.Run("spawn bullet " + at, "spawn bullet " + at);
        foreach (myBulletScript bullet in Engine.ActiveObjects.Select(o => o.GetComponent<myBulletScript>()).Where(b => b != null))
        {
            bullet.myTarget = enemy.transform;
            bullet.myDamage = 40;
        }
        Assert.Contains("$ : 310", session.Run("frames 2", "show"));
        Assert.True(enemy == null);
    }

    [Fact]
    public void TurretTurnsToItsTargetAndRecoils()
    {
        Session session = Walking();
        // After two frames the head sprite is turret2; three more frames move the head off its
        // rest position, and after 600 it is back within 5 units.
        session.Run("spawn turret 300 -300", "frames 2");
        turretScript turret = Spawned<turretScript>();
        SpriteRenderer head = turret.myTurret.GetComponent<SpriteRenderer>();
        Assert.Equal("turret2", head.sprite.name);
        Vector3 rest = turret.myTurret.transform.position;
        session.Run("frames 3");
        Assert.NotEqual(rest, turret.myTurret.transform.position);
        session.Run("frames 600");
        Assert.True(Vector2.Distance(rest, turret.myTurret.transform.position) < 5);

        // A target straight above the turret (300 -200 against 300 -300) selects turret0. One up
        // and to the left (230 -230) selects turret1 and mirrors the turret 180° about Y.
        turret.myTargetPos.position = new Vector3(300, -200, 0);
        session.Run("frames 1");
        Assert.Equal("turret0", head.sprite.name);
        turret.myTargetPos.position = new Vector3(230, -230, 0);
        session.Run("frames 1");
        Assert.Equal("turret1", head.sprite.name);
        Assert.Equal(Quaternion.Euler(new Vector3(0, 180, 0)).y, turret.transform.rotation.y, 3);
    }

    [Fact]
    public void SpiritRisesAndFadesAwayAndTheCrackFadesAfterAWhile()
    {
        Session session = Walking();
        session.Run("spawn spirit 0 0", "spawn earthQuakeCrack 100 -150", "frames 50");
        SpriteRenderer spirit = Spawned<mySpiritScript>().GetComponent<SpriteRenderer>();
        SpriteRenderer crack = Spawned<myCrackScriptOFPower>().GetComponent<SpriteRenderer>();
        // Spawned at y 0, after 50 frames the spirit has risen 12.5 and is half transparent, while
        // the crack is still opaque. By 110 frames the spirit is destroyed, and by 260 frames the
        // crack is too.
        Assert.Equal(12.5f, spirit.transform.position.y, 2);
        Assert.Equal(0.5f, spirit.color.a, 2);
        Assert.Equal(1, crack.color.a);
        string later = session.Run("frames 60", "objects");
        Assert.DoesNotContain("spirit(Clone)", later);
        Assert.True(crack.color.a < 1);
        Assert.DoesNotContain("earthQuakeCrack", session.Run("frames 150", "objects"));
    }

    [Fact]
    public void PathRecorderPrintsItsPointsAsLevelXml()
    {
        Session session = Walking();
        string printed = session.Run("spawn pathRecorder 200 100", "frames 1").Replace("\r", "");
        // The recorder prints its points as myPath elements inside myPaths. Carriage returns are
        // stripped first so the match also holds with Windows line ends.
        Assert.Contains("<myPaths>\n<myPath x=\"100\" y=\"100\" z=\"0\"></myPath>\n<myPath x=\"200\" y=\"150\" z=\"0\"></myPath>\n<myPath x=\"300\" y=\"150\" z=\"0\"></myPath>\n</myPaths>", printed);
    }

    [Fact]
    public void TouchTesterSendsItsCubesToTheTappedGroundAndItsNeighbours()
    {
        Session session = Walking();
        session.Run("spawn touchTester 0 300", "frames 1", "tap -400 -150");
        detectTouchOnPolyGonCollider2D tester = Spawned<detectTouchOnPolyGonCollider2D>();
        Collider2D ground = GameObject.FindGameObjectWithTag("bg").GetComponent<Collider2D>();
        // The first cube target is the tapped point. The others are more than 19 units from it,
        // and each lies on the bg-tagged ground collider.
        Assert.Equal(new Vector2(-400, -150), tester.myCubePos[0]);
        Assert.All(tester.myCubePos.Skip(1), p => Assert.True(Vector2.Distance(p, new Vector2(-400, -150)) > 19 && Physics2D.OverlapPoint(p) == ground));
        Vector2[] targets = tester.myCubePos.ToArray();

        // A tap at 0 0 leaves the targets unchanged, and after 200 frames the first three cubes
        // stand on them.
        session.Run("tap 0 0", "frames 200");
        Assert.Equal(targets, tester.myCubePos);
        for (int i = 0; i < 3; i++) Assert.Equal(targets[i], (Vector2)tester.myCubes[i].transform.position);

        session.Run("tap -200 180");
        // After the next tap, the second target either collapses onto the first or lies on the
        // ground; every target stays on the ground.
        Assert.True(tester.myCubePos[1] == tester.myCubePos[0] || Physics2D.OverlapPoint(tester.myCubePos[1]) == ground);
        Assert.All(tester.myCubePos, p => Assert.True(Physics2D.OverlapPoint(p) == ground));
    }

    [Fact]
    public void EachClickTogglesTheTestObjectAndWritesTheScreenshot()
    {
        Session session = Walking();
        // A unique temp path keeps separate runs from writing the same screenshot file.
        string file = Path.Combine(Path.GetTempPath(), "shot-" + System.Guid.NewGuid() + ".png");
        session.Run("spawn toggleTester 0 -300", "spawn screenshotTaker 0 0", "frames 1");
        Spawned<captureScreenShot>().myName = file;
        // A tap does not toggle the object, but a click on the Pause button does, and that same
        // click writes the screenshot.
        Assert.DoesNotContain("toggleTester(Clone)/toggled", session.Run("tap 0 0", "objects"));
        Assert.Contains("toggleTester(Clone)/toggled", session.Run("click Pause", "objects"));
        byte[] png = File.ReadAllBytes(file);
        // These are the first four bytes of the PNG signature. Bytes 16 to 23 hold the IHDR width
        // and height as big-endian 32-bit integers, here 1024 by 768.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
        Assert.Equal(1024, png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19]);
        Assert.Equal(768, png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23]);
        File.Delete(file);
    }

    [Fact]
    public void VisibilityIsReportedOnEnteringAndLeavingTheView()
    {
        Session session = Walking();
        // At x 600 the watcher starts outside the view and reports nothing.
        Assert.DoesNotContain("visible", session.Run("spawn visibilityWatcher 600 0", "frames 2"));
        // The first drag brings it into view and sets isVisible. The second drag, 400 pixels the
        // other way, takes it out and reports "in visible".
        Assert.Contains("visible visibilityWatcher(Clone)", session.Run("drag 512 384 312 384"));
        Assert.True(Spawned<checkVisibility>().isVisible);
        Assert.Contains("in visible visibilityWatcher(Clone)", session.Run("drag 312 384 712 384"));
        Assert.False(Spawned<checkVisibility>().isVisible);
    }
}
