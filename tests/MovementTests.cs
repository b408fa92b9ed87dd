/*
 * Checks the hero's movement in the example level by holding and releasing keys through Host and
 * Stage, then reading PlayerController's fields and statics, the BoxCollider size and the
 * transform. Stage.Level picks the hero by index: 0 in the jetpack test, 1 for the hero held in
 * the variable didi, and 2 for the other moves. Ladders, ceilings, spikes and GravityTimer objects
 * are added to the running level. GravityFlipJumpTests compares the size of deltaY right after a
 * one-frame jump press on the ground, in the air and under flipped gravity.
 */
using UnityEngine;
using Xunit;

/// <summary>The hero runs, jumps, ducks, slides, flies Afonso's jetpack, climbs ladders and holds and kicks off walls.</summary>
public class HeroMovementTests
{
    static float X(GameObject g) { return g.transform.position.x; }
    static float Y(GameObject g) { return g.transform.position.y; }

    [Fact]
    public void RunJumpAndDuck()
    {
        GameObject hero = Stage.Level(2);
        var pc = hero.Get<PlayerController>();
        float x = X(hero), floor = Y(hero);
        Stage.Press(30, KeyCode.RightArrow);
        // Thirty frames of holding right move the hero 3.5 units.
        Assert.Equal(x + 3.5f, X(hero), 2);

        Stage.Press(1, KeyCode.Space);
        float tapped = floor;
        // The peak height of a one-frame tap is tracked over 60 frames, then the peak of a held
        // jump; the held rise must exceed 3 units and more than double the tapped rise.
        for (int i = 0; i < 60; i++) { Host.Step(1); tapped = Mathf.Max(tapped, Y(hero)); }
        Host.Hold(KeyCode.Space);
        float held = floor;
        for (int i = 0; i < 60; i++) { Host.Step(1); held = Mathf.Max(held, Y(hero)); }
        Host.Release(KeyCode.Space);
        Assert.True(held > floor + 3 && tapped - floor < (held - floor) / 2, "held " + held + ", tapped " + tapped);
        Host.Step(30);
        Assert.Equal(floor, Y(hero), 3);
        // Back on the floor, the vertical speed is reset to zero.
        Assert.Equal(0, pc.deltaY);

        Host.Hold(KeyCode.DownArrow);
        Host.Step(2);
        Assert.True(PlayerController.ducking);
        // Ducking shrinks the collider height from 1.6 to 0.9.
        Assert.Equal(0.9f, hero.Get<BoxCollider>().size.y);
        Host.Release(KeyCode.DownArrow);
        Host.Step(2);
        Assert.Equal(1.6f, hero.Get<BoxCollider>().size.y);
    }

    [Fact]
    public void DownAndJumpSlidesTheWayTheHeroFacesUnderTheLowCollider()
    {
        GameObject hero = Stage.Level(2);
        var pc = hero.Get<PlayerController>();
        float x = X(hero), floor = Y(hero);
        Host.Hold(KeyCode.DownArrow);
        // Down must already be held for a frame before jump for the press to start a slide.
        Host.Step(1);
        Stage.Press(1, KeyCode.Space);
        Assert.True(pc.dashing);
        // The slide uses a collider height of 0.7, lower than the duck's 0.9.
        Assert.Equal(0.7f, hero.Get<BoxCollider>().size.y);
        Host.Step(30);
        Assert.False(pc.dashing);
        // Worked number: 9 × 0.4 = 3.6 units of travel during the slide. With down still held, the
        // collider returns to the duck height, and it reaches full height only after release.
        Assert.Equal(x + 9 * 0.4f, X(hero), 2);
        Assert.Equal(floor, Y(hero), 3);
        Assert.Equal(0.9f, hero.Get<BoxCollider>().size.y);
        Host.Release(KeyCode.DownArrow);
        Host.Step(1);
        Assert.Equal(1.6f, hero.Get<BoxCollider>().size.y);
    }

    [Fact]
    public void AfonsosJetpackLiftsAFallingHeroUntilItsChargeRunsOut()
    {
        GameObject hero = Stage.Level(0);
        var pc = hero.Get<PlayerController>();
        float floor = Y(hero);
        Stage.Press(1, KeyCode.Space);
        Host.Step(10);
        // Ten frames after a tapped jump, the hero is already falling.
        Assert.True(pc.deltaY < 0);
        float y = Y(hero);
        Host.Hold(KeyCode.Space);
        Host.Step(10);
        // Holding jump while falling lifts the hero and turns on the jet's particle emission.
        Assert.True(Y(hero) > y);
        Assert.True(pc.jetParticle.particleSystem.enableEmission);
        Host.Step(20);
        // Twenty frames later the hero falls again and the emission is off; after landing, the
        // static charge reads 0.
        Assert.True(pc.deltaY < 0);
        Assert.False(pc.jetParticle.particleSystem.enableEmission);
        Host.Step(60);
        Host.Release(KeyCode.Space);
        Assert.Equal(floor, Y(hero), 3);
        Assert.Equal(0, PlayerController.charge);
    }

    [Fact]
    public void UpWhileFallingAtALadderClimbsItThroughEscadaMov()
    {
        GameObject hero = Stage.Level(2);
        var pc = hero.Get<PlayerController>();
        float floor = Y(hero);
        // The ladder sits 0.2 to the right of the hero on the Ladders layer, tagged Escada and
        // pushed 1 back in z; Degraus and Topo are its children.
        GameObject ladder = Scenes.Box("Escada", X(hero) + 0.2f, 1, 1, 4, Scenes.Ladders, typeof(Escada));
        ladder.tag = "Escada";
        ladder.transform.position += new Vector3(0, 0, 1);
        ladder.Child("Degraus", 0, 0);
        ladder.Child("Topo", 0, 2, typeof(BoxCollider));
        Host.Step(1);

        Stage.Press(1, KeyCode.Space);
        Host.Hold(KeyCode.UpArrow);
        // Jump and up together: within eight frames EscadaMov replaces PlayerController and the
        // hero snaps to the ladder's x.
        Host.Step(8);
        Assert.False(pc.enabled);
        Assert.True(hero.Get<EscadaMov>().enabled);
        Assert.Equal(X(ladder), X(hero));
        float y = Y(hero);
        Host.Step(30);
        Assert.InRange(Y(hero) - y, 4 * 0.4f, 4 * 0.5f); // 4 units a second, after the 0.1 s the grab settles
        Host.Step(40);
        Host.Release(KeyCode.UpArrow);
        // Once up is released, PlayerController is back above y 3, and the hero falls to the floor
        // within 90 frames.
        Assert.True(pc.enabled);
        Assert.False(hero.Get<EscadaMov>().enabled);
        Assert.True(Y(hero) > 3);
        Host.Step(90);
        Assert.Equal(floor, Y(hero), 3);
    }

    /// <summary>Puts the landed hero beside the example level's wall (its face at x 29.5).</summary>
    static GameObject BesideTheWall(float y)
    {
        GameObject hero = Stage.Level(2);
        hero.transform.position = new Vector3(29, y, 0);
        return hero;
    }

    [Fact]
    public void AFallingHeroPushingIntoAWallHoldsOnAndJumpsOffIt()
    {
        // Starts in the air at y 4, beside the wall.
        GameObject hero = BesideTheWall(4);
        var pc = hero.Get<PlayerController>();
        Host.Hold(KeyCode.RightArrow);
        Host.Step(5);
        Assert.True(pc.wallClose);
        // Holding on flips the hero's z scale to −1, plays wallClimb, and puts the dust at the
        // wall face, x 29.5.
        Assert.Equal(-1, hero.transform.localScale.z);
        Assert.Contains(pc.wallClimb, hero.audio.played);
        Assert.Equal(29.5f, pc.poeiraAtual.transform.position.x, 3);
        Host.Step(5);
        Assert.True(pc.wallClose);

        Host.Release(KeyCode.RightArrow);
        Host.Hold(KeyCode.Space);
        // Jumping off the wall moves the hero left past x 28 and upward without starting a slide;
        // it lands on the floor at y −0.2.
        Host.Step(10);
        Assert.False(pc.wallClose);
        Assert.False(pc.dashing);
        Assert.True(X(hero) < 28 && pc.deltaY > 0);
        Host.Release(KeyCode.Space);
        Host.Step(90);
        Assert.Equal(-0.2f, Y(hero), 3);
        Assert.True(X(hero) < 28);
    }

    [Fact]
    public void OnTheGroundBesideAWallTheHeroDoesNotHoldOn()
    {
        GameObject hero = BesideTheWall(-0.2f);
        var pc = hero.Get<PlayerController>();
        Host.Hold(KeyCode.RightArrow);
        // Each of 20 grounded frames pushing into the wall must show no hold.
        for (int i = 0; i < 20; i++) { Host.Step(1); Assert.False(pc.wallClose); }
        // A jump from the ground into the wall starts the hold; forty frames later the hero is
        // back on the floor and has let go.
        Stage.Press(1, KeyCode.Space);
        Host.Step(5);
        Assert.True(pc.wallClose);
        Host.Step(40);
        Assert.Equal(-0.2f, Y(hero), 3);
        Assert.False(pc.wallClose);
        Stage.Press(1, KeyCode.Space);
        // A ground jump press sets deltaY to 20 at once, and the hero is still at x 29.
        Assert.Equal(20, pc.deltaY);
        Assert.Equal(29, X(hero), 1);
    }

    /// <summary>Under flipped gravity the hero stands on the ceiling, and its slide keeps the low box on that side, under a spike at head height.</summary>
    [Fact]
    public void UnderFlippedGravityTheSlidePassesUnderASpikeAtHeadHeight()
    {
        GameObject hero = Stage.Level(2);
        // Ceiling slab at y 4.5, one unit thick; the Deadly spike is two units ahead at y 2.6.
        Scenes.Box("Teto", 0, 4.5f, 20, 1, Scenes.Terrain);
        GameObject spike = Scenes.Box("Espinho", X(hero) + 2, 2.6f, 0.5f, 0.6f, Scenes.Enemy);
        spike.tag = "Deadly";
        var gt = Scenes.Obj("GravityTimer", 0, 0, typeof(AudioSource), typeof(GravityTimer)).Get<GravityTimer>();
        gt.tempo = 1;
        gt.pads = Scenes.Obj("Pads", 0, 0);
        gt.timers = Scenes.Obj("Timers", 0, 0);
        gt.timerSprites = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        // GravityTimer with tempo 1 flips gravity within 400 frames; forty frames later the hero
        // stands at y 3.2, on the ceiling side.
        Assert.True(Stage.StepUntil(() => PlayerController.gravidade < 0, 400));
        Host.Step(40);
        Assert.Equal(3.2f, Y(hero), 3);

        // Under flipped gravity the slide is started with up held, not down.
        Host.Hold(KeyCode.UpArrow);
        Host.Step(1);
        Stage.Press(1, KeyCode.Space);
        Host.Step(30);
        Host.Release(KeyCode.UpArrow);
        // Passing more than a unit beyond the spike with health at 7 is what the test takes as
        // sliding under it.
        Assert.True(X(hero) > X(spike) + 1);
        Assert.Equal(7f, hero.Get<killPlayer>().health);
    }
}

/// <summary>Under flipped gravity Didi's air jump is as weak as under normal gravity.</summary>
public class GravityFlipJumpTests
{
    /// <summary>
    /// Jump is held for one frame; the returned magnitude of deltaY ignores its sign, which flips
    /// with gravity.
    /// </summary>
    static float Jump(PlayerController pc)
    {
        Host.Hold(KeyCode.Space);
        Host.Step(1);
        Host.Release(KeyCode.Space);
        return Mathf.Abs(pc.deltaY);
    }

    [Fact]
    public void DidisAirJumpIsTheSameUnderBothGravitiesAndWeakerThanHerGroundJump()
    {
        GameObject didi = Stage.Level(1);
        var pc = didi.Get<PlayerController>();
        float ground = Jump(pc);
        Host.Step(3);
        // Three frames after the ground jump the hero is airborne, so this press is the air jump.
        float air = Jump(pc);
        Host.Step(90);

        GameObject timer = Scenes.Obj("GravityTimer", 0, 0, typeof(AudioSource), typeof(GravityTimer));
        var gt = timer.Get<GravityTimer>();
        // With tempo 0.25, 130 frames are enough for gravidade to turn negative.
        gt.tempo = 0.25f;
        gt.pads = Scenes.Obj("Pads", 0, 0);
        gt.timers = Scenes.Obj("Timers", 0, 0);
        gt.timers.Child("Timer", 0, 0, typeof(SpriteRenderer));
        gt.timerSprites = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        Host.Step(130);
        Assert.True(PlayerController.gravidade < 0);
        float flipped = Jump(pc);

        Assert.True(air < ground, "air " + air + ", ground " + ground);
        // Exact equality: the flipped air jump must match the normal air jump bit for bit.
        Assert.Equal(air, flipped);
    }
}
