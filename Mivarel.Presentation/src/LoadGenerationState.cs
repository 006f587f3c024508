/*
 * Holds a shared generation counter so that async work can tell whether it was started before the
 * latest reset. Bump increments the counter atomically and returns the new value, which a caller
 * captures and later checks with Matches. Clear is the same as Bump, so any value captured earlier
 * stops matching. Reads and writes use volatile access. At int.MaxValue, Interlocked.Increment
 * wraps to int.MinValue.
 */
using System.Threading;
namespace Mivarel.Presentation;
public sealed class LoadGenerationState
{
 private int _generation;
 public int Value{get=>Volatile.Read(ref _generation);set=>Volatile.Write(ref _generation,value);}
 public int Bump(){return Interlocked.Increment(ref _generation);}
 public bool Matches(int generation){return generation==Value;}
 public void Clear(){Bump();}
}
