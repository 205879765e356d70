// Stand-in for the phone and its user: launches the app as Android does, prints the screen, then
// carries out one command a line from standard input (see ANDROID-STANDIN.md) and prints it again.
// The optional argument is the phone's data folder, the app's private folder.
using System;
using Android.App;

Console.OutputEncoding = System.Text.Encoding.UTF8;
Host.Start(typeof(GSMDevice.DevicesActivity).Assembly, args.Length > 0 ? args[0] : "phone-data");
Console.Write(Host.Screen());
for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
{
    Console.WriteLine("> " + line);
    if (Host.Command(line) is string said) Console.WriteLine(said);
    Console.Write(Host.Screen());
}
