/*
 * xUnit tests pin the WolfVoiceRules behaviour: a fixed HMAC vector for CallCredentials, exact
 * matching and null handling for SameSecret, and room-name decoding in ParseRoom, where malformed
 * names must yield Unknown with both UUIDs zero.
 */
using OpenMetaverse;
using WebRtcVoice;
using Xunit;

public class WolfVoiceRulesTests
{
    private const string A = "11111111-2222-3333-4444-555555555555";
    private const string B = "aaaaaaaa-bbbb-cccc-dddd-eeeeeeeeeeee";
    private const string Zero = "00000000-0000-0000-0000-000000000000";

    [Fact]
    public void CallCredentialsMatchesVector()
    {
        // The return value is ignored because A is a valid UUID, so avatar holds it.
        UUID.TryParse(A, out UUID avatar);
        // Computed outside .NET: HMAC-SHA256 keyed "k" over "wolfcall1:ch:" + A.
        Assert.Equal("9a43adf0279ad06b9e57c37cc44a00825e6a2b7782ce6b0eb7fba1579d560ecd",
            WolfVoiceRules.CallCredentials("k", "ch", avatar));
    }

    [Fact]
    public void SameSecretMatchesOnlyEqualStrings()
    {
        Assert.True(WolfVoiceRules.SameSecret("secret", "secret"));
        Assert.False(WolfVoiceRules.SameSecret("secret", "secreT"));
        Assert.False(WolfVoiceRules.SameSecret("secret", "secret1"));
        // A null argument never matches, not even against another null.
        Assert.False(WolfVoiceRules.SameSecret(null, "secret"));
        Assert.False(WolfVoiceRules.SameSecret(null, null));
    }

    [Theory]
    [InlineData(A, WolfVoiceRoomKind.PrivateCall, A, Zero)]
    [InlineData("group-" + A, WolfVoiceRoomKind.Group, A, Zero)]
    [InlineData("conf-" + A, WolfVoiceRoomKind.Conference, A, Zero)]
    [InlineData("wchan-" + A + "-" + B, WolfVoiceRoomKind.WolfChat, A, B)]
    [InlineData("", WolfVoiceRoomKind.Unknown, Zero, Zero)]
    [InlineData("group-" + A + "x", WolfVoiceRoomKind.Unknown, Zero, Zero)]
    [InlineData("wchan-" + A + "-" + "aaaaaaaa-bbbb-cccc-dddd-eeeeeeeeeeeg", WolfVoiceRoomKind.Unknown, Zero, Zero)]
    public void ParseRoomDecodesKindAndUuids(string channel, WolfVoiceRoomKind kind, string first, string second)
    {
        // Failed parses must still set both out UUIDs to zero.
        Assert.Equal(kind, WolfVoiceRules.ParseRoom(channel, out UUID a, out UUID b));
        // ToString gives the lowercase hyphenated form, so the lowercase constants compare
        // directly as strings.
        Assert.Equal(first, a.ToString());
        Assert.Equal(second, b.ToString());
    }
}
