// Written for this build: the async Npgsql/Stream calls this code makes (Npgsql 5+ and .NET
// Core APIs) mapped onto what Npgsql 4.1.3.1 and .NET Framework 4.8 offer.
using System.Data;
using System.IO;
using System.Threading.Tasks;
using Npgsql;

internal static class NetFrameworkCompat
{
    public static Task<NpgsqlRawCopyStream> BeginRawBinaryCopyAsync(this NpgsqlConnection connection, string copyCommand)
    {
        return Task.FromResult(connection.BeginRawBinaryCopy(copyCommand));
    }

    public static Task<NpgsqlTransaction> BeginTransactionAsync(this NpgsqlConnection connection, IsolationLevel level)
    {
        return Task.FromResult(connection.BeginTransaction(level));
    }

    public static Task WriteAsync(this Stream stream, byte[] buffer)
    {
        return stream.WriteAsync(buffer, 0, buffer.Length);
    }
}
