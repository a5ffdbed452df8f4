/*
 * Drives ElasticCollision through Host: each test types speeds into the two fields, clicks a
 * button by its key, runs frames, then checks masses, readouts, velocities, positions or
 * Time.timeScale. xUnit builds a new class instance, and so a new Host, for each test; the Host
 * constructor sets the shared static Time.timeScale back to 1.
 */
using UnityEngine;
using Xunit;

// One class: Time.timeScale is static, so these tests must not run in parallel.
public class ElasticCollisionTests
{
    private readonly Host host = new Host();

    private Rigidbody Body1 => host.Script.object1;
    private Rigidbody Body2 => host.Script.object2;
    private string Readout1 => host.Script.velocity1Result.text;
    private string Readout2 => host.Script.velocity2Result.text;

    /// <summary>
    /// The default of Host.ClickFrames is 250 frames of 0.02 s, five simulated seconds.
    /// </summary>
    private void Run(string speed1, string speed2, string click, int frames = Host.ClickFrames)
    {
        host.Script.velocity1Input.text = speed1;
        host.Script.velocity2Input.text = speed2;
        host.Buttons[click].onClick.Invoke();
        host.Frames(frames);
    }

    [Theory]
    [InlineData("equal", "", 10f, 10f, "0.00", "5.00")]
    [InlineData("less", "", 10f, 1000f, "4.90", "0.10")]
    [InlineData("greater", "", 1000f, 10f, "4.90", "9.90")]
    [InlineData("equal", "3", 10f, 10f, "3.00", "5.00")]
    public void CentralCollisionExchangesSpeedsAlongTheLine(
        string click, string speed2, float mass1, float mass2, string readout1, string readout2)
    {
        // With masses 10 and 1000, (m1−m2)/(m1+m2)·5 = −4.90 and 2·m1/(m1+m2)·5 ≈ 0.10. With 1000
        // and 10 it gives 4.90 and 9.90. The expected readouts carry no sign.
        Run("5", speed2, click);

        Assert.Equal((mass1, mass2), (Body1.mass, Body2.mass));
        Assert.Equal((readout1, readout2), (Readout1, Readout2));
        Assert.NotEqual(Vector3.zero, Body1.angularVelocity);
    }

    [Fact]
    public void Task2KeepsTheSidewaysPartWithTheFirstBody()
    {
        Run("5", "", "task2", frames: 1);
        Assert.NotEqual(0f, Body1.velocity.z); // tilted off the line between the centres

        host.Frames();

        // Equal masses, second body at rest: it takes the part along the normal, the first body
        // keeps the part across it, and the two end up at right angles.
        Assert.True(Body1.velocity.magnitude > 0.5f && Body2.velocity.magnitude > 0.5f);
        // Equal masses with one body at rest leave the two velocities at right angles, and 25 is
        // 5², the starting squared speed.
        Assert.Equal(0f, Vector3.Dot(Body1.velocity, Body2.velocity), 3);
        Assert.Equal(25f, Vector3.Dot(Body1.velocity, Body1.velocity) + Vector3.Dot(Body2.velocity, Body2.velocity), 2);
    }

    [Fact]
    public void PauseStopsTheBodiesAndAScenarioButtonResumes()
    {
        Run("5", "", "equal", frames: 0);
        host.Buttons["pause"].onClick.Invoke();
        // Host scales each step by Time.timeScale, so these paused frames move nothing.
        host.Frames(10);

        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(Vector3.zero, Body1.transform.position);
        Assert.Equal("5.00", Readout1);

        host.Buttons["pause"].onClick.Invoke();
        host.Frames(10);
        // 10 frames × 0.02 s × speed 5 moves the first body 1 along x.
        Assert.Equal(1f, Body1.transform.position.x, 3);

        // A scenario click while paused must bring Time.timeScale back to 1.
        host.Buttons["pause"].onClick.Invoke();
        Run("5", "", "equal", frames: 10);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, Body1.transform.position.x, 3);
    }

    [Theory]
    [InlineData("abc", "", 1)]
    [InlineData("5", "x", 2)]
    public void BadSpeedKeepsItsMessageAndMovesNothing(string speed1, string speed2, int field)
    {
        Run(speed1, speed2, "equal");

        string expected = field == 1 ? "Ошибка ввода скорости первого объекта!" : "Ошибка ввода скорости второго объекта!";
        Assert.Equal(expected, field == 1 ? Readout1 : Readout2);
        Assert.Equal(Vector3.zero, Body1.transform.position);

        // A valid run right after the error shows the bad input leaves no state behind.
        Run("5", "", "equal");
        Assert.Equal(("0.00", "5.00"), (Readout1, Readout2));
    }

    [Fact]
    public void ContactWithAnyOtherBodyLeavesTheSpeedsAlone()
    {
        Run("5", "3", "equal", frames: 0);
        var contact = new ContactPoint { normal = new Vector3(1f, 0f, 0f) };

        // Host never sends a contact for a third object; this test builds one to check that such a
        // contact leaves both velocities unchanged.
        host.Send("OnCollisionEnter", new Collision { gameObject = new GameObject(), contacts = new[] { contact } });

        Assert.Equal(new Vector3(5f, 0f, 0f), Body1.velocity);
        Assert.Equal(new Vector3(-3f, 0f, 0f), Body2.velocity);
    }
}
