// Stand-in for OpenMetaverse.UUID from the OpenMetaverse types library, which can't be had here:
// only the members WebRtcVoice calls, backed by a Guid.
using System;

namespace OpenMetaverse
{
    public struct UUID
    {
        public static readonly UUID Zero = new UUID();

        private Guid guid;

        public static bool TryParse(string val, out UUID result)
        {
            result = Zero;
            if (!Guid.TryParse(val, out Guid g))
                return false;
            result.guid = g;
            return true;
        }

        /// <summary>The 36-character lowercase hyphenated form.</summary>
        public override string ToString()
        {
            return guid.ToString("D");
        }
    }
}
