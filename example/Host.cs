// Does the Unity engine's part for ElasticCollision: builds the scene, sends the script its Start,
// FixedUpdate, Update and OnCollisionEnter messages by name, as Unity does, and moves the bodies
// frame by frame.
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
    public const int ClickFrames = 250; // five simulated seconds a click
    private const float FrameTime = 0.02f;

    public readonly ElasticCollision Script = new ElasticCollision();
    public readonly Dictionary<string, Button> Buttons = new Dictionary<string, Button>();

    public Host()
    {
        Time.timeScale = 1f;
        Script.object1 = Body(0f);
        Script.object2 = Body(5f);
        Script.velocity1Input = new TMP_InputField();
        Script.velocity2Input = new TMP_InputField();
        Script.velocity1Result = new TextMeshProUGUI();
        Script.velocity2Result = new TextMeshProUGUI();
        Script.buttonM1EqualsM2 = Buttons["equal"] = new Button();
        Script.buttonM1MuchLessThanM2 = Buttons["less"] = new Button();
        Script.buttonM1GreaterOrLessThanM2 = Buttons["greater"] = new Button();
        Script.buttonTask2 = Buttons["task2"] = new Button();
        Script.pauseButton = Buttons["pause"] = new Button();
        Send("Start");
    }

    // Unit spheres of radius 0.5, on the x axis.
    private static Rigidbody Body(float x)
    {
        var body = new Rigidbody();
        body.transform.position = new Vector3(x, 0f, 0f);
        return body;
    }

    private static bool Apart(Rigidbody a, Rigidbody b) =>
        (b.transform.position - a.transform.position).magnitude > 1f;

    public void Send(string message, params object[] args) =>
        typeof(ElasticCollision).GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(Script, args);

    // One frame in Unity's order: FixedUpdate, physics step, contact message, then Update.
    public void Frame()
    {
        Rigidbody a = Script.object1, b = Script.object2;
        Send("FixedUpdate");
        bool wereApart = Apart(a, b);
        a.transform.position += a.velocity * (FrameTime * Time.timeScale);
        b.transform.position += b.velocity * (FrameTime * Time.timeScale);
        if (wereApart && !Apart(a, b))
        {
            var contact = new ContactPoint { normal = (b.transform.position - a.transform.position).normalized };
            // The engine resolves the contact before the message, with its default material (no
            // bounce): the bodies leave it with one common speed along the normal.
            float impulse = Vector3.Dot(a.velocity - b.velocity, contact.normal) * a.mass * b.mass / (a.mass + b.mass);
            a.velocity -= contact.normal * (impulse / a.mass);
            b.velocity += contact.normal * (impulse / b.mass);
            Send("OnCollisionEnter", new Collision { gameObject = b.gameObject, contacts = new[] { contact } });
        }
        Send("Update");
    }

    public void Frames(int count = ClickFrames)
    {
        for (int i = 0; i < count; i++) Frame();
    }
}
