// Stand-in for the Windows Runtime's Windows.Storage.Streams (streams over real files, buffers, DataReader).
// Also System.IO.WindowsRuntimeStreamExtensions and System.Runtime.InteropServices.WindowsRuntime.WindowsRuntimeBufferExtensions.
using System;
using System.IO;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage.Streams;
using WinRT.Services;
using StreamBuffer = Windows.Storage.Streams.Buffer;

namespace Windows.Storage.Streams
{
    /// <summary>
    /// Empty here, whereas the real IBuffer declares Capacity and Length.
    /// </summary>
    public interface IBuffer { }

    public sealed class Buffer : IBuffer
    {
        /// <summary>
        /// Without a public constructor, app code cannot create a buffer, unlike with the real
        /// Buffer(uint capacity).
        /// </summary>
        internal Buffer(byte[] data) { Data = data; _length = (uint)data.Length; }

        internal byte[] Data { get; }
        uint _length;
        public uint Capacity => (uint)Data.Length;

        public uint Length
        {
            get => _length;
            set { if (value > Capacity) throw new ArgumentOutOfRangeException(nameof(value)); _length = value; }
        }
    }

    /// <summary>
    /// ReadAsync of the real interface is absent, so reading goes through DataReader or
    /// AsStreamForRead.
    /// </summary>
    public interface IInputStream : IDisposable { }

    /// <summary>
    /// WriteAsync of the real interface is absent.
    /// </summary>
    public interface IOutputStream : IDisposable
    {
        IAsyncOperation<bool> FlushAsync();
    }

    /// <summary>
    /// Position, Seek, CloneStream, CanRead and CanWrite of the real interface are absent.
    /// </summary>
    public interface IRandomAccessStream : IInputStream, IOutputStream
    {
        ulong Size { get; set; }
        IInputStream GetInputStreamAt(ulong position);
        IOutputStream GetOutputStreamAt(ulong position);
    }

    public interface IRandomAccessStreamWithContentType : IRandomAccessStream { }

    /// <summary>Reads an input stream: LoadAsync fills its buffer, ReadBytes takes from it. Dispose closes the stream.</summary>
    public sealed class DataReader : IDisposable
    {
        readonly IInputStream _input;
        readonly Stream _stream;
        byte[] _buffer = new byte[0];
        int _read;

        public DataReader(IInputStream inputStream)
        {
            _input = inputStream ?? throw new ArgumentNullException(nameof(inputStream));
            _stream = StreamAdapter.Of(inputStream);
        }

        public uint UnconsumedBufferLength => (uint)(_buffer.Length - _read);

        /// <summary>Loads up to count bytes (fewer only at the end of the stream); the result is the number loaded.</summary>
        public DataReaderLoadOperation LoadAsync(uint count)
        {
            try
            {
                var chunk = new byte[count];
                var total = 0;
                int n;
                while (total < chunk.Length && (n = _stream.Read(chunk, total, chunk.Length - total)) > 0) total += n;
                var kept = new byte[_buffer.Length - _read + total];
                Array.Copy(_buffer, _read, kept, 0, _buffer.Length - _read);
                Array.Copy(chunk, 0, kept, _buffer.Length - _read, total);
                _buffer = kept;
                _read = 0;
                return new DataReaderLoadOperation(Task.FromResult((uint)total));
            }
            catch (Exception e) { return new DataReaderLoadOperation(Task.FromException<uint>(e)); }
        }

        /// <summary>Fills value from the loaded bytes; throws when fewer are loaded.</summary>
        public void ReadBytes(byte[] value)
        {
            if (value.Length > UnconsumedBufferLength) throw new ArgumentOutOfRangeException(nameof(value), "The operation attempted to access data outside the valid range.");
            Array.Copy(_buffer, _read, value, 0, value.Length);
            _read += value.Length;
        }

        public void Dispose() => _input.Dispose();
    }

    public sealed class DataReaderLoadOperation : IAsyncOperation<uint>
    {
        readonly Task<uint> _task;
        internal DataReaderLoadOperation(Task<uint> task) { _task = task; }
        public Task<uint> AsTask() => _task;
    }
}

namespace WinRT.Services
{
    /// <summary>Something that can be used as a .NET stream (the streams below).</summary>
    internal interface IStreamSource
    {
        Stream AsStream();
    }

    /// <summary>A random-access stream over a .NET stream (a file); its input and output streams read and write
    /// the same data, each at its own position.</summary>
    internal sealed class StreamAdapter : IRandomAccessStreamWithContentType, IStreamSource
    {
        readonly Stream _base;
        readonly object _gate = new object();
        readonly CursorStream _main;

        public StreamAdapter(Stream stream)
        {
            _base = stream;
            _main = new CursorStream(stream, _gate, 0, true);
        }

        public ulong Size
        {
            get { lock (_gate) return (ulong)_base.Length; }
            set { lock (_gate) _base.SetLength((long)value); }
        }

        public IInputStream GetInputStreamAt(ulong position) => new StreamCursor(new CursorStream(_base, _gate, (long)position, false));
        public IOutputStream GetOutputStreamAt(ulong position) => new StreamCursor(new CursorStream(_base, _gate, (long)position, false));
        public IAsyncOperation<bool> FlushAsync() => Op.Value(() => { lock (_gate) _base.Flush(); return true; });
        public void Dispose() => _base.Dispose();
        public Stream AsStream() => _main;

        /// <summary>The .NET stream of a stand-in stream.</summary>
        public static Stream Of(object windowsRuntimeStream) =>
            (windowsRuntimeStream as IStreamSource)?.AsStream() ?? throw new NotSupportedException("Not a stand-in stream: " + windowsRuntimeStream?.GetType().FullName);
    }

    /// <summary>The input or output stream at a position of a random-access stream.</summary>
    internal sealed class StreamCursor : IInputStream, IOutputStream, IStreamSource
    {
        readonly CursorStream _stream;
        public StreamCursor(CursorStream stream) { _stream = stream; }
        public IAsyncOperation<bool> FlushAsync() => Op.Value(() => { _stream.Flush(); return true; });
        public void Dispose() => _stream.Dispose();
        public Stream AsStream() => _stream;
    }

    /// <summary>A view of a shared stream with its own position.</summary>
    internal sealed class CursorStream : Stream
    {
        readonly Stream _base;
        readonly object _gate;
        readonly bool _ownsBase;
        long _position;

        public CursorStream(Stream stream, object gate, long position, bool ownsBase)
        {
            _base = stream; _gate = gate; _position = position; _ownsBase = ownsBase;
        }

        public override bool CanRead => _base.CanRead;
        public override bool CanSeek => _base.CanSeek;
        public override bool CanWrite => _base.CanWrite;
        public override long Length { get { lock (_gate) return _base.Length; } }
        public override long Position { get => _position; set => _position = value; }
        public override void Flush() { lock (_gate) _base.Flush(); }
        public override void SetLength(long value) { lock (_gate) _base.SetLength(value); }

        public override int Read(byte[] buffer, int offset, int count)
        {
            lock (_gate)
            {
                _base.Position = _position;
                var n = _base.Read(buffer, offset, count);
                _position += n;
                return n;
            }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            lock (_gate)
            {
                _base.Position = _position;
                _base.Write(buffer, offset, count);
                _position += count;
            }
        }

        public override long Seek(long offset, SeekOrigin origin) =>
            _position = origin == SeekOrigin.Begin ? offset : origin == SeekOrigin.Current ? _position + offset : Length + offset;

        protected override void Dispose(bool disposing)
        {
            if (disposing && _ownsBase) _base.Dispose();
            base.Dispose(disposing);
        }
    }
}

namespace System.IO
{
    public static class WindowsRuntimeStreamExtensions
    {
        public static Stream AsStreamForRead(this IInputStream windowsRuntimeStream) => StreamAdapter.Of(windowsRuntimeStream);
        /// <summary>
        /// bufferSize is ignored, and the stream returned reports CanWrite as the underlying file
        /// does, where the real read stream is read-only.
        /// </summary>
        public static Stream AsStreamForRead(this IInputStream windowsRuntimeStream, int bufferSize) => StreamAdapter.Of(windowsRuntimeStream);
        public static Stream AsStreamForWrite(this IOutputStream windowsRuntimeStream) => StreamAdapter.Of(windowsRuntimeStream);
    }
}

namespace System.Runtime.InteropServices.WindowsRuntime
{
    public static class WindowsRuntimeBufferExtensions
    {
        /// <summary>Copies the bytes into the buffer and sets its length.</summary>
        public static void CopyTo(this byte[] source, IBuffer destination)
        {
            // Only this stub's Buffer is accepted, where the real method takes any IBuffer.
            if (!(destination is StreamBuffer b)) throw new NotSupportedException("Not a stand-in buffer: " + destination?.GetType().FullName);
            Array.Copy(source, b.Data, source.Length);
            // Length is always set to the count copied, even when that shrinks it, where the real
            // method only raises Length when the copy reaches past it.
            b.Length = (uint)source.Length;
        }

        public static byte[] ToArray(this IBuffer source)
        {
            if (!(source is StreamBuffer b)) throw new NotSupportedException("Not a stand-in buffer: " + source?.GetType().FullName);
            var copy = new byte[b.Length];
            Array.Copy(b.Data, copy, copy.Length);
            return copy;
        }
    }
}
