// Builds the scene and runs its frames by the commands it reads (see README).
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

// Parsing and the F2 formats in State then use '.' for decimals, whatever the machine's culture.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
var scene = new Scene();
// One frame before the first state, so every Awake and Start has run and the menu defaults are
// applied.
Engine.RunFrame(1 / 60f);
Console.WriteLine(scene.State());

string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    try
    {
        switch (words[0])
        {
            case "frames":
                // A count of zero or less runs no frame; a missing word throws, and the error is
                // printed at the catch.
                for (int i = int.Parse(words[1]); i > 0; i--)
                    Engine.RunFrame(1 / 60f);
                break;
            case "hold":
                // Key names must match a KeyCode member exactly, case included.
                Input.HeldKeys.Add(Enum.Parse<KeyCode>(words[1]));
                break;
            case "release":
                Input.HeldKeys.Remove(Enum.Parse<KeyCode>(words[1]));
                break;
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                break;
            case "scroll":
                Input.mouseScrollDelta = new Vector2(0, float.Parse(words[1]));
                break;
            default:
                // A menu control, as LineCircle_2DUI_Handler takes it.
                var method = typeof(LineCircle_2DUI_Handler).GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    ?? throw new ArgumentException("unknown command");
                // Only the first argument word is used, converted to the type of the method's
                // first parameter.
                var value = Convert.ChangeType(words[1], method.GetParameters()[0].ParameterType);
                // DoNotWrapExceptions lets the handler's own exception message reach the catch,
                // not a TargetInvocationException.
                method.Invoke(scene.Handler, BindingFlags.DoNotWrapExceptions, null, new[] { value }, null);
                break;
        }
        // Printed only when the command succeeds; a failure prints the error instead and the loop
        // reads on.
        Console.WriteLine(scene.State());
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + e.Message);
    }
}
