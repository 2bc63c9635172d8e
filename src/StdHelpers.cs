using System;

internal partial class Module1
{
    internal static unsafe void* AllocateArray(ulong _Count, ulong _Size, bool flag)
    {
        // No elements need no memory; a byte count that does not fit in 64 bits throws before
        // anything is allocated.
        if (_Count == 0ul)
        {
            return null;
        }

        return @new(checked(_Count * _Size));
    }

    internal static unsafe void DeallocateArray(void* _Ptr, ulong _Count, ulong _Size)
    {
        delete(_Ptr, _Count * _Size);
    }

    internal static unsafe char* StringChars(std.bv* self)
    {
        // The characters stand in place while the capacity at offset 24 is at most 7, else
        // behind the pointer at offset 0.
        return *(ulong*)((byte*)self + 24) > 7ul ? *(char**)self : (char*)self;
    }

    internal static unsafe std.bv* StringConstruct(std.bv* self)
    {
        // An empty string: size 0, the in-place capacity of 7, and the terminator.
        *(ulong*)((byte*)self + 16) = 0ul;
        *(ulong*)((byte*)self + 24) = 7ul;
        *(char*)self = '\0';
        return self;
    }

    internal static unsafe std.bv* StringConstruct(std.bv* self, char* chars)
    {
        // Built from a zero-terminated wide string.
        ulong count = 0ul;
        while (chars[count] != '\0')
        {
            count++;
        }

        return StringAssignChars(StringConstruct(self), chars, count);
    }

    internal static unsafe std.bv* StringAssignChars(std.bv* self, char* chars, ulong count)
    {
        // A longer text gets a new buffer, one character more for the terminator. The characters
        // are copied before the old buffer is freed, since they may stand in it.
        if (count > *(ulong*)((byte*)self + 24))
        {
            char* buffer = Allocate(GetAllocator((std.cx*)self), count + 1ul);
            WideCharMove(buffer, chars, count);
            StringFree(self);
            *(char**)self = buffer;
            *(ulong*)((byte*)self + 24) = count;
        }
        else
        {
            WideCharMove(StringChars(self), chars, count);
        }

        *(ulong*)((byte*)self + 16) = count;
        StringChars(self)[count] = '\0';
        return self;
    }

    internal static unsafe void StringFree(std.bv* self)
    {
        // A buffer of its own is freed; the string is left empty.
        ulong capacity = *(ulong*)((byte*)self + 24);
        if (capacity > 7ul)
        {
            Deallocate(GetAllocator((std.cx*)self), *(char**)self, capacity + 1ul);
        }

        StringConstruct(self);
    }

    internal static unsafe std.bv* Assign(std.bv* self, std.bv* _Right, ulong _Roff, ulong _Count)
    {
        // The position must lie within the right string; the count is cut to the characters
        // that follow it.
        ulong size = *(ulong*)((byte*)_Right + 16);
        if (_Roff > size)
        {
            throw new ArgumentOutOfRangeException(nameof(_Roff), "invalid string position");
        }

        return StringAssignChars(self, StringChars(_Right) + _Roff, Math.Min(_Count, size - _Roff));
    }

    internal static unsafe int Compare(std.bv* _Left, std.bv* _Right)
    {
        return CompareChars(StringChars(_Left), *(ulong*)((byte*)_Left + 16), StringChars(_Right), *(ulong*)((byte*)_Right + 16));
    }

    internal static unsafe int WideCharCompare(char* _First1, char* _First2, ulong _Count)
    {
        // Characters compare as unsigned 16-bit values; the first difference decides.
        for (ulong i = 0ul; i < _Count; i++)
        {
            if (_First1[i] != _First2[i])
            {
                return _First1[i] < _First2[i] ? -1 : 1;
            }
        }

        return 0;
    }

    internal static unsafe void Tidy(std.hv* self)
    {
        // Each option is destroyed, then the storage is freed and the three pointers nulled.
        CommandLineParser.Option** pointers = (CommandLineParser.Option**)self;
        if (pointers[0] != null)
        {
            for (CommandLineParser.Option* option = pointers[0]; option != pointers[1]; option++)
            {
                Destroy(GetAllocator((std.jl*)self), option);
            }

            Deallocate(GetAllocator((std.jl*)self), pointers[0], (ulong)(pointers[2] - pointers[0]));
        }

        pointers[0] = pointers[1] = pointers[2] = null;
    }

    internal static unsafe void Tidy(std.iz* self)
    {
        int** pointers = (int**)self;
        if (pointers[0] != null)
        {
            Deallocate(GetAllocator((std.jo*)self), pointers[0], (ulong)(pointers[2] - pointers[0]));
        }

        pointers[0] = pointers[1] = pointers[2] = null;
    }

    internal static unsafe CommandLineParser.Option* OptionCopyConstruct(CommandLineParser.Option* self, CommandLineParser.Option* _Right)
    {
        // The name is copied into a string of its own; the value count and the index of the
        // first value follow it at offset 32.
        AssignString(StringConstruct((std.bv*)self), (std.bv*)_Right);
        *(long*)((byte*)self + 32) = *(long*)((byte*)_Right + 32);
        return self;
    }

    internal static unsafe void OptionDestruct(CommandLineParser.Option* self)
    {
        StringFree((std.bv*)self);
    }

    internal static unsafe CommandLineParser.Option* UninitializedMove(CommandLineParser.Option* _First, CommandLineParser.Option* _Last, CommandLineParser.Option* _Dest, std.jm* _Al)
    {
        // Each option is built at the destination through the allocator; the end is returned.
        for (; _First != _Last; _First++, _Dest++)
        {
            Construct(_Al, _Dest, _First);
        }

        return _Dest;
    }

    internal static unsafe std.mi* Dereference(std.mo* self)
    {
        // The iterator's proxy leads to the deque; its element is map[offset % map size].
        byte* deque = *(byte**)*(byte**)self;
        ulong offset = *(ulong*)((byte*)self + 8);
        return (*(std.mi***)(deque + 8))[offset % *(ulong*)(deque + 16)];
    }
}
