/*
 * Tallies inserted, updated, skipped and failed counts for an upsert, with error messages that
 * callers fill in.
 */
#region

using System.Collections.Generic;

#endregion

namespace NewRRS;

public class UpsertResult
{
    public int InsertedCount { get; set; }

    public int UpdatedCount { get; set; }

    public int SkippedCount { get; set; }

    public int ErrorCount { get; set; }

    public List<string> ErrorMessages { get; } = [];

    /// <summary>
    /// Success depends only on ErrorCount, so ErrorMessages being empty or not has no effect on it.
    /// </summary>
    public bool IsSuccess => ErrorCount == 0;
}
