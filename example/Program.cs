// Usage: dotnet run --project example -- SPEED1 SPEED2 CLICK...
// Puts the two speeds into the fields (an empty argument is a blank field); then for each CLICK,
// one of equal, less, greater, task2 and pause, clicks that button, runs Host.ClickFrames frames and
// prints the readouts and the bodies' positions.
using System;

if (args.Length < 3)
{
    Console.Error.WriteLine("usage: dotnet run --project example -- SPEED1 SPEED2 CLICK...");
    return 1;
}

var host = new Host();
host.Script.velocity1Input.text = args[0];
host.Script.velocity2Input.text = args[1];
foreach (string click in args[2..])
{
    host.Buttons[click].onClick.Invoke();
    host.Frames();
    Console.WriteLine($"{click}: {host.Script.velocity1Result.text} {host.Script.velocity2Result.text} "
        + $"{host.Script.object1.transform.position} {host.Script.object2.transform.position}");
}
return 0;
