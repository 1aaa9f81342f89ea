/*
 * Command-line check that parses the room argument, prints credentials derived from key, room and
 * avatar, and compares an optional fourth argument against them.
 */
using System;
using OpenMetaverse;
using WebRtcVoice;

// Fewer than three arguments or a non-UUID avatar exits with code 1.
if (args.Length < 3 || !UUID.TryParse(args[1], out UUID avatarID))
{
    Console.Error.WriteLine("usage: <key> <avatar-uuid> <room> [credentials]");
    return 1;
}
WolfVoiceRoomKind kind = WolfVoiceRules.ParseRoom(args[2], out UUID first, out UUID second);
Console.WriteLine($"room: {kind} {first} {second}");
string credentials = WolfVoiceRules.CallCredentials(args[0], args[2], avatarID);
Console.WriteLine($"credentials: {credentials}");
if (args.Length > 3)
    Console.WriteLine(WolfVoiceRules.SameSecret(args[3], credentials) ? "accepted" : "refused");
return 0;
