// The device's part: launches MainActivity on the stand-in device, then reads `tap <button text>`,
// `type <field number> <text>` and `back` lines; an empty line or the end of input closes the app.
// After the launch and after each line it waits until the screen has been still.
using System;
using Android;
using DrateTec.Droid;

Phone.Launch<MainActivity>();
Phone.WaitStill();
for (var line = Console.ReadLine(); !string.IsNullOrEmpty(line); line = Console.ReadLine())
{
    Console.WriteLine("> " + line);
    var words = line.Split(' ', 3);
    if (words[0] == "tap" && words.Length > 1)
        Phone.Tap(line.Substring(4));
    else if (words[0] == "type" && words.Length > 1 && int.TryParse(words[1], out var field))
        Phone.Type(field, words.Length > 2 ? words[2] : "");
    else if (line == "back")
        Phone.Back();
    else
        Console.WriteLine("tap <button text> | type <field number> <text> | back");
    Phone.WaitStill();
}
