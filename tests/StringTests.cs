/*
 * Tests Module1's string helpers on values placed on the stack: construction from a pinned
 * character pointer, Assign with a position and count, AssignString, Compare and StringsEqual.
 * Each value that is constructed is freed with StringFree at the end.
 */
using System;
using Xunit;

public unsafe class StringTests
{
    /// <summary>
    /// Takes the count as an unsigned 64-bit value stored 16 bytes into the value, and copies that
    /// many characters from StringChars.
    /// </summary>
    private static string Text(std.bv* value)
    {
        return new string(Module1.StringChars(value), 0, (int)*(ulong*)((byte*)value + 16));
    }

    [Fact]
    public void AssigningFromAPositionTakesAtMostCountCharacters()
    {
        // Both values share one stack block, and target is the second.
        std.bv* source = stackalloc std.bv[2];
        std.bv* target = source + 1;
        fixed (char* chars = "scene converter")
        {
            Module1.StringConstruct(source, chars);
        }

        Module1.StringConstruct(target);
        // With a count of ulong.MaxValue, everything from position 6 is taken: 15 − 6 = 9
        // characters.
        Assert.Equal("converter", Text(Module1.Assign(target, source, 6ul, ulong.MaxValue)));
        Assert.Equal("con", Text(Module1.Assign(target, source, 6ul, 3ul)));
        // Position 15 equals the length and gives an empty string; 16 is past it and throws.
        Assert.Equal("", Text(Module1.Assign(target, source, 15ul, 1ul)));
        // Past the in-place capacity of 7 the characters move to a buffer of their own.
        Assert.Equal("scene converter", Text(Module1.AssignString(target, source)));
        // A terminating zero follows the 15 characters.
        Assert.Equal('\0', Module1.StringChars(target)[15]);
        Assert.Throws<ArgumentOutOfRangeException>(() => Module1.Assign(target, source, 16ul, 1ul));
        Module1.StringFree(target);
        Module1.StringFree(source);
    }

    [Fact]
    public void ComparisonOrdersByCharacterThenByLength()
    {
        std.bv ab = default, abc = default, other = default;
        fixed (char* chars = "abc")
        {
            Module1.StringConstruct(&ab, chars);
            // Assigning from itself with count 2 cuts "abc" down to "ab".
            Module1.Assign(&ab, &ab, 0ul, 2ul);
            Module1.StringConstruct(&abc, chars);
        }

        fixed (char* chars = "a\u00e9")
        {
            Module1.StringConstruct(&other, chars);
        }

        // "ab" is a prefix of "abc", so the shorter string orders first.
        Assert.Equal(-1, Module1.Compare(&ab, &abc));
        Assert.Equal(1, Module1.Compare(&abc, &ab));
        Assert.True(Module1.StringsEqual(&abc, &abc));
        Assert.False(Module1.StringsEqual(&ab, &abc));
        // Characters compare as unsigned values: 'b' orders before U+00E9.
        Assert.Equal(-1, Module1.Compare(&ab, &other));
    }
}
