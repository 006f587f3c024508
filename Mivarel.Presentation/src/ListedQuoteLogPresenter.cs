/*
 * Formats the log lines that trace one quote-refresh round, from entry through chunked fetching to
 * an abort, a cancellation or a viewport-first plan. Each line starts with an event tag such as
 * round-skip, round-abort, chunk or viewport. An "at=" field names the stage where a round
 * stopped. Two fixed skip messages are constants, and every other line is built through the
 * invariant culture. The bool fields print as True or False, and the elapsed times are passed in
 * as milliseconds.
 */
using System;using System.Globalization;
namespace Mivarel.Presentation;
public static class ListedQuoteLogPresenter
{
 /// <summary>
 /// Kept as constants because these skip lines carry no variable data.
 /// </summary>
 public const string RoundSkipNoVisibleRowsLog="round-skip reason=no-visible-rows";
 public const string RoundSkipInFlightLog="round-skip reason=in-flight";
 /// <summary>
 /// The text "planDirty=true" is always written literally. Callers use this line only when a round
 /// is skipped while the plan is marked dirty.
 /// </summary>
 public static string BuildRoundSkipInFlightNoSupersedeLog(int visible)
 {
  return string.Create(CultureInfo.InvariantCulture,
   $"round-skip reason=in-flight-no-supersede visible={visible} planDirty=true");
 }

 public static string BuildRoundEnterLog(
  int visible,int chunkSize,bool supersede,bool canceledPrevious)
 {
  return string.Create(CultureInfo.InvariantCulture,
   $"round-enter visible={visible} chunkSize={chunkSize} supersede={supersede} canceledPrevious={canceledPrevious}");
 }

 /// <summary>
 /// The "visible" field here is a bool, whereas in round-enter it is a row count.
 /// </summary>
 public static string BuildRoundAbortAtTokenLog(
  bool canceled,bool superseded,bool visible,long elapsedMs)
 {
  return string.Create(CultureInfo.InvariantCulture,
   $"round-abort at=token canceled={canceled} superseded={superseded} visible={visible} elapsedMs={elapsedMs}");
 }

 public static string BuildRoundAbortAtMarketStateLog(
  bool canceled,bool superseded,long elapsedMs)
 {
  return string.Create(CultureInfo.InvariantCulture,
   $"round-abort at=market-state canceled={canceled} superseded={superseded} elapsedMs={elapsedMs}");
 }

 public static string BuildDailyCacheResetLog(string tradeDay)
 {
  return string.Create(CultureInfo.InvariantCulture,$"daily-cache reset tradeDay={tradeDay}");
 }

 /// <summary>
 /// Reports where the chunk loop stopped: "next" is the next chunk index or offset, and "inflight"
 /// is the outstanding work count, both as supplied by the caller.
 /// </summary>
 public static string BuildRoundAbortAtChunkLoopLog(
  int next,int inflight,bool canceled,bool superseded,long elapsedMs)
 {
  return string.Create(CultureInfo.InvariantCulture,
   $"round-abort at=chunk-loop next={next} inflight={inflight} canceled={canceled} superseded={superseded} elapsedMs={elapsedMs}");
 }

 public static string BuildRoundAbortAtChunkLoopInvisibleLog(int next,long elapsedMs)
 {
  return string.Create(CultureInfo.InvariantCulture,
   $"round-abort at=chunk-loop-invisible next={next} elapsedMs={elapsedMs}");
 }

 public static string BuildPlanRebuildLog(int rows,int pending,long elapsedMs)
 {
  return string.Create(CultureInfo.InvariantCulture,
   $"plan-rebuild rows={rows} pending={pending} elapsedMs={elapsedMs}");
 }

 /// <summary>
 /// The rows are printed as an inclusive-looking range "first..last", for example first=10 and
 /// last=29 gives "rows=10..29".
 /// </summary>
 public static string BuildViewportRequeueLog(int first,int last,int pending,long elapsedMs)
 {
  return string.Create(CultureInfo.InvariantCulture,
   $"viewport-requeue rows={first}..{last} pending={pending} elapsedMs={elapsedMs}");
 }

 /// <summary>
 /// Collects per-chunk timings into one line so a slow chunk can be traced to its quote, daily or
 /// apply phase. The values appear in the same order as the parameters.
 /// </summary>
 public static string BuildChunkDoneLog(
  int offset,int chunkSize,int applied,long quoteMs,long dailyMs,
  int dailyPending,long updateMs,long applyQuotesMs,int total,long elapsedMs)
 {
  return string.Create(CultureInfo.InvariantCulture,
   $"chunk done offset={offset} chunkSize={chunkSize} applied={applied} quoteMs={quoteMs} dailyMs={dailyMs} dailyPending={dailyPending} updateMs={updateMs} applyQuotesMs={applyQuotesMs} total={total} elapsedMs={elapsedMs}");
 }

 public static string BuildRoundAbortAtPostLoopLog(
  bool canceled,bool superseded,int quoted,long elapsedMs)
 {
  return string.Create(CultureInfo.InvariantCulture,
   $"round-abort at=post-loop canceled={canceled} superseded={superseded} quoted={quoted} elapsedMs={elapsedMs}");
 }

 public static string BuildRoundAbortAtPostLoopInvisibleLog(int quoted,long elapsedMs)
 {
  return string.Create(CultureInfo.InvariantCulture,
   $"round-abort at=post-loop-invisible quoted={quoted} elapsedMs={elapsedMs}");
 }

 public static string BuildRoundCanceledLog(long elapsedMs)
 {
  return string.Create(CultureInfo.InvariantCulture,$"round-canceled elapsedMs={elapsedMs}");
 }

 public static string BuildViewportFirstLog(int first,int last,int firstChunk,int nearBuffer,int total)
 {
  return string.Create(CultureInfo.InvariantCulture,
   $"viewport-first rows={first}..{last} firstChunk={firstChunk} nearBuffer={nearBuffer} total={total}");
 }

 /// <summary>
 /// Logged when no viewport range is known, and names the top-down fallback so the order of the
 /// round can be read from the log.
 /// </summary>
 public static string BuildViewportFirstUnavailableLog(int total)
 {
  return string.Create(CultureInfo.InvariantCulture,
   $"viewport-first unavailable (fallback=top-down) total={total}");
 }
}
