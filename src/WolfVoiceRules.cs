/*
 * Signs per-avatar voice call credentials and decodes voice room channel strings into a room kind
 * plus up to two UUIDs. CallCredentials keys HMAC-SHA256 with the given key over a tagged channel
 * and avatar string, and SameSecret compares two such strings in fixed time. No state is shared
 * between calls.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using OpenMetaverse;

namespace WebRtcVoice
{
    public enum WolfVoiceRoomKind
    {
        Unknown = 0,
        PrivateCall,
        Group,
        Conference,
        WolfChat
    }

    /// <summary>Pure deterministic rules.</summary>
    public static class WolfVoiceRules
    {
        public static string CallCredentials(string key, string channel, UUID avatarID)
        {
            // Output is 64 lowercase hex characters, so any change to the prefix or field order
            // yields different credentials for the same inputs.
            using (HMACSHA256 h = new HMACSHA256(Encoding.UTF8.GetBytes(key)))
                return Convert.ToHexString(h.ComputeHash(Encoding.UTF8.GetBytes("wolfcall1:" + channel + ":" + avatarID.ToString())))
                    .ToLowerInvariant();
        }

        public static bool SameSecret(string a, string b)
        {
            if (a == null || b == null)
                return false;
            byte[] x = Encoding.UTF8.GetBytes(a);
            byte[] y = Encoding.UTF8.GetBytes(b);
            // FixedTimeEquals returns false on differing lengths, and its time does not depend on
            // which bytes differ.
            return CryptographicOperations.FixedTimeEquals(x, y);
        }

        private static bool TryParseUuid36(string s, out UUID id)
        {
            id = UUID.Zero;
            // Only exactly 36-character text is handed to UUID.TryParse.
            return s != null && s.Length == 36 && UUID.TryParse(s, out id);
        }

        /// <summary>
        /// Decodes a room string into (kind, first, second).
        /// </summary>
        public static WolfVoiceRoomKind ParseRoom(string channel, out UUID first, out UUID second)
        {
            first = UUID.Zero;
            second = UUID.Zero;
            if (string.IsNullOrEmpty(channel))
                return WolfVoiceRoomKind.Unknown;

            if (channel.StartsWith("group-", StringComparison.Ordinal))
            {
                if (!TryParseUuid36(channel.Substring(6), out first))
                    return WolfVoiceRoomKind.Unknown;
                return WolfVoiceRoomKind.Group;
            }
            if (channel.StartsWith("conf-", StringComparison.Ordinal))
            {
                if (!TryParseUuid36(channel.Substring(5), out first))
                    return WolfVoiceRoomKind.Unknown;
                return WolfVoiceRoomKind.Conference;
            }
            if (channel.StartsWith("wchan-", StringComparison.Ordinal))
            {
                string rest = channel.Substring(6);
                // 36 + separator + 36 = 73, so the separator sits at index 36 and the second UUID
                // starts at 37.
                if (rest.Length == 73 && rest[36] == '-' && TryParseUuid36(rest.Substring(0, 36), out first) &&
                    TryParseUuid36(rest.Substring(37), out second))
                    return WolfVoiceRoomKind.WolfChat;
                // first may already hold a parsed value when the second UUID fails, so both are
                // reset.
                first = second = UUID.Zero;
                return WolfVoiceRoomKind.Unknown;
            }
            // With no known prefix, only a bare 36-character UUID counts as a private call.
            if (!TryParseUuid36(channel, out first))
                return WolfVoiceRoomKind.Unknown;
            return WolfVoiceRoomKind.PrivateCall;
        }
    }
}
