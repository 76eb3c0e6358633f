/*
 * Checks fase 1's rules through whole frames. Each test reloads fase1, builds it and sends Start,
 * then teleports players with MoveTo and plays frames with held inputs. Speeds are read off the
 * rigidbody in units per second: 25 running, 5 stunned and 40 for a jump. The physics stub adds no
 * gravity, so a velocity stays as it was set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Fase 1 as the example builds it: player 1 runs from x 0 in lane y 0, past FaixaAviso (6..14), Faixa (18..26),
// LadderAhead (58..62) and the enemy cat at 80, whose view spans 75..85, to the goal at 100.
public class RaceTests
{
    private readonly GameLogic logic;
    private readonly GameObject cat;
    private readonly CharacterController controller;
    private readonly Animator anim;

    public RaceTests()
    {
        SceneManager.LoadScene("fase1");
        logic = Race.Build();
        Race.Start();
        cat = logic.Players[0];
        controller = cat.GetComponent<CharacterController>();
        anim = cat.GetComponent<Animator>();
    }

    private Vector2 Velocity => cat.GetComponent<Rigidbody2D>().velocity;

    // Lane 1's enemy cat is built first.
    private static EnemyScript Enemy => Object.FindObjectsOfType<EnemyScript>()[0];

    // Plays frames, holding the lines in turn, or nothing.
    private static void Play(int frames, params string[] lines)
    {
        for (int i = 0; i < frames; i++)
        {
            // The lines cycle by frame, so two lines alternate and no lines holds nothing.
            Race.Hold(lines.Length == 0 ? null : lines[i % lines.Length]);
            Race.Frame();
        }
    }

    private static void MoveTo(GameObject player, float x, float y = 0)
    {
        player.transform.position = new Vector3(x, y);
    }

    [Fact]
    public void CatRunsAndEndTurnsItOnce()
    {
        Play(1);
        Assert.Equal(25, Velocity.x);
        // Two End boxes overlapped in the same step give two trigger entries, and the cat must
        // still turn only once, to -25, not back to 25.
        Race.Box("End", cat.transform.position.x, 0, 1, true);
        Race.Box("End", cat.transform.position.x, 0, 1, true);
        Play(2);
        Assert.Equal(-25, Velocity.x);
        Assert.True(cat.GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void NegativeFacesLeftAndPositiveRight()
    {
        Race.Box("Negative", 0, 0, 1, true);
        Play(2);
        Assert.Equal(-25, Velocity.x);
        Assert.True(cat.GetComponent<SpriteRenderer>().flipX);
        Race.Box("Positive", cat.transform.position.x, 0, 1, true);
        Play(2);
        Assert.Equal(25, Velocity.x);
        Assert.False(cat.GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void JumpOnTheGroundLiftsTheCat()
    {
        Play(1, "Jump1");
        Assert.Equal(40, Velocity.y);
    }

    [Fact]
    public void NoJumpOffTheGroundOrOnTheOtherPlayersKey()
    {
        // Jump2 lifts only player 2, which stands on its own ground at y -20.
        Play(1, "Jump2");
        Assert.Equal(0, Velocity.y);
        Assert.Equal(40, logic.Players[1].GetComponent<Rigidbody2D>().velocity.y);
        // Five units up, the grounded point is far from the ground's top at -0.5.
        MoveTo(cat, 0, 5);
        Play(1, "Jump1");
        Assert.Equal(0, Velocity.y);
    }

    [Fact]
    public void EnemyFreezesTheCatUntilShakenOff()
    {
        // At 79 the cat's and the enemy's one-wide bodies only touch (1 × 2 is not below 2), so
        // the first frame's 0.5 move makes them collide.
        MoveTo(cat, 79);
        Play(2);
        Assert.Equal(0, Velocity.x);
        Assert.True(anim.GetBool("isFreeze"));
        Assert.True(controller.freezeAction.gameObject.activeSelf);
        // Sixteen frames of alternating sides leave the cat frozen, and one more change of side
        // frees it.
        Play(16, "Horizontal1=1", "Horizontal1=-1");
        Assert.True(controller.isFreeze);
        Play(1, "Horizontal1=1");
        Assert.False(controller.isFreeze);
        Assert.False(controller.freezeAction.gameObject.activeSelf);
        Assert.Equal(25, Velocity.x);
    }

    [Fact]
    public void OnlyEnemiesFreezeAndOnlySideChangesCount()
    {
        Race.Box("Untagged", 1, 0, 1, false);
        Play(2);
        Assert.False(controller.isFreeze);
        controller.Freeze(0.8f);
        // Holding one side for 40 frames (0.8 s) makes no change of side.
        Play(40, "Horizontal1=1");
        Assert.True(controller.isFreeze);
    }

    [Fact]
    public void TapeWarnsThenStunsTheCatFor4AndAHalfSeconds()
    {
        MoveTo(cat, 8);
        Play(1);
        Assert.True(controller.faixabalao.activeSelf);
        MoveTo(cat, 19);
        Play(3);
        Assert.False(controller.faixabalao.activeSelf);
        Assert.Equal(5, Velocity.x);
        Assert.True(cat.GetComponent<AudioSource>().isPlaying);
        Assert.True(anim.GetBool("Stuned"));
        MoveTo(cat, 30);
        // The stun starts during the three frames above, so 200 more frames come to about 4 s,
        // under 4.5 s, and 240 more to about 4.8 s, past it.
        Play(200);
        Assert.Equal(5, Velocity.x);
        Play(40);
        Assert.Equal(25, Velocity.x);
        Assert.False(cat.GetComponent<AudioSource>().isPlaying);
        Assert.False(anim.GetBool("Stuned"));
    }

    [Fact]
    public void AlternateTrotKeysPassTheTapeButOneKeyHeldDoesNot()
    {
        MoveTo(cat, 19);
        // The "-1" is part of each axis name, since Hold splits values only on "=". Nineteen
        // frames at 0.5 carry the cat from 19 to 28.5, beyond the tape's end at 26.
        Play(19, "TrotAction2-1", "TrotAction1-1");
        Assert.True(anim.GetBool("Trotando"));
        Assert.False(anim.GetBool("Stuned"));
        Assert.Equal(25, Velocity.x);
        MoveTo(cat, 17);
        // With one trot key held throughout, the test expects the tape to stun the cat.
        Play(20, "TrotAction1-1");
        Assert.True(anim.GetBool("Stuned"));
    }

    [Fact]
    public void LeavingTheLadderUnpressedStuns()
    {
        MoveTo(cat, 59);
        Play(1);
        Assert.True(controller.escada.activeSelf);
        MoveTo(cat, 70);
        Play(2);
        Assert.False(controller.escada.activeSelf);
        Assert.Equal(5, Velocity.x);
        Assert.True(anim.GetBool("Stuned"));
    }

    [Theory]
    [InlineData("LadderAction1")]
    [InlineData("Jump1")]
    public void PressingWhileTheLadderPromptShowsSaves(string key)
    {
        MoveTo(cat, 59);
        Play(1);
        Play(1, key);
        MoveTo(cat, 70);
        Play(2);
        Assert.Equal(25, Velocity.x);
        Assert.False(anim.GetBool("Stuned"));
    }

    [Fact]
    public void FirstPastTheGoalWinsAndTheRaceReturnsToLevelSelect()
    {
        GameObject player2 = logic.Players[1];
        logic.StartPositionObject.position = new Vector3(-100, 0);
        // Start is sent again so that the moved start point is used.
        logic.gameObject.SendMessage("Start");
        MoveTo(player2, 49.5f, -20);
        Play(1);
        // The expected values match (x - start) / (goal - start). Player 1 ran 0.5, giving (0.5 +
        // 100) / 200 = 0.5025, and player 2 reached 50, giving 150 / 200 = 0.75.
        Assert.Equal(0.5025f, logic.slider1.value, 4);
        Assert.Equal(0.75f, logic.slider2.value, 4);
        Assert.Same(logic.Angry, logic.slide1image.sprite);
        Assert.Same(logic.happy, logic.slide2image.sprite);

        // One frame's 0.5 takes player 2 from 99.6 to 100.1, past the goal at 100.
        MoveTo(player2, 99.6f, -20);
        Play(1);
        Assert.Equal(new Rect(0, 0, 1, 1), player2.GetComponentInChildren<Camera>().rect);
        Assert.Equal(0.03f, logic.fadeout.color.a, 4);
        // Counting the crossing frame, 26 frames hide the loser and 36 show the text. After 176
        // frames fase1 is still loaded, and after 196 it has returned to levelSelect.
        Play(25);
        Assert.False(cat.activeSelf);
        Assert.False(logic.text.activeSelf);
        Play(10);
        Assert.Equal("Player2 Wins", logic.text.GetComponent<Text>().text);
        Assert.True(logic.text.activeSelf);
        Play(140);
        Assert.Equal("fase1", SceneManager.GetActiveScene().name);
        Play(20);
        Assert.Equal("levelSelect", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TiedPlayersLookHappyAndTheLeaderMakesTheOtherAngry()
    {
        Play(1);
        Assert.Same(logic.happy, logic.slide1image.sprite);
        Assert.Same(logic.happy, logic.slide2image.sprite);
        // Player 1 at 50.5 leads player 2 at 1.0, so only player 2 turns angry.
        MoveTo(cat, 50);
        Play(1);
        Assert.Same(logic.happy, logic.slide1image.sprite);
        Assert.Same(logic.Angry, logic.slide2image.sprite);
    }

    [Fact]
    public void PlayersListedAfterTheWinnerAreDisabled()
    {
        MoveTo(cat, 100);
        Play(2);
        Assert.False(logic.Players[1].activeSelf);
    }

    [Fact]
    public void EnemySeesItsPlayerUntilItLeaves()
    {
        Animator enemyAnim = Enemy.GetComponent<Animator>();
        // The 10-wide view around 80 overlaps the one-wide cat while |x - 80| is under 5.5, so
        // 75.5 is inside and 50 is out.
        MoveTo(cat, 75);
        Play(2);
        Assert.True(Enemy.isEnemyView);
        Assert.True(enemyAnim.GetBool("Stopped"));
        Assert.True(enemyAnim.GetBool("EnemyView"));
        MoveTo(cat, 50);
        Play(1);
        Assert.False(Enemy.isEnemyView);
        Assert.False(enemyAnim.GetBool("EnemyView"));
    }

    [Fact]
    public void EnemyIgnoresTheOtherLanesPlayer()
    {
        // MoveTo's default y of 0 puts player 2 into lane 1, inside this enemy's view, but the
        // enemy's layer is named Player1, not player 2's tag.
        MoveTo(logic.Players[1], 75);
        Play(2);
        Assert.False(Enemy.isEnemyView);
        Assert.False(Enemy.GetComponent<Animator>().GetBool("Stopped"));
    }

    [Fact]
    public void BumpedEnemyReactsAndItsEventsClearAndRemoveIt()
    {
        EnemyScript enemy = Enemy;
        Animator enemyAnim = enemy.GetComponent<Animator>();
        MoveTo(cat, 79);
        Play(1);
        Assert.True(enemyAnim.GetBool("Collided"));
        Assert.True(enemy.GetComponent<AudioSource>().isPlaying);
        // The animation events are raised here by direct calls.
        enemy.AnimEvent("Collided");
        Assert.False(enemyAnim.GetBool("Collided"));
        enemy.selfDetroy();
        // A destroyed object leaves the scene list, so FindObjectsOfType no longer returns its
        // components.
        Assert.DoesNotContain(enemy, Object.FindObjectsOfType<EnemyScript>());
    }
}
