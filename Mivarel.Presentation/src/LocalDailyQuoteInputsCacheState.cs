/*
 * Caches the list of index-market quote inputs together with the catalog count it was built for
 * and the tick at which it was stored. TryGetFresh reuses the cache only while that count still
 * matches and the entry is younger than the TTL. Set replaces the entry, and Clear resets it to
 * the empty state. All three methods work under one lock.
 */
using System.Collections.Generic;
namespace Mivarel.Presentation;
public sealed class LocalDailyQuoteInputsCacheState
{
 public const long DefaultTtlMs=60000;

 private readonly object _gate=new();

 public List<IndexMarketQuoteInput> Cache{get;private set;}
 public bool Any{get;private set;}
 /// <summary>
 /// A value of -1 marks the empty state, and it is restored by Clear.
 /// </summary>
 public int CatalogCount{get;private set;}=-1;
 public long Tick{get;private set;}

 public bool TryGetFresh(int catalogCount,long nowTick,
  out List<IndexMarketQuoteInput> inputs,out bool any,long ttlMs=DefaultTtlMs)
 {
  lock(_gate)
  {
   // Freshness is strict. With Tick=1000 and the default TTL of 60000, nowTick=60999 gives 59999
   // and is a hit, while nowTick=61000 is a miss. A change in catalogCount also misses.
   if(Cache!=null&&CatalogCount==catalogCount&&nowTick-Tick<ttlMs)
   {
    // Hands out the cached list reference itself, so callers share one instance with the cache.
    inputs=Cache;
    any=Any;
    return true;
   }
  }
  inputs=null;
  any=false;
  return false;
 }

 public void Set(List<IndexMarketQuoteInput> built,bool any,int catalogCount,long nowTick)
 {
  lock(_gate)
  {
   Cache=built;
   Any=any;
   CatalogCount=catalogCount;
   Tick=nowTick;
  }
 }

 public void Clear()
 {
  lock(_gate)
  {
   Cache=null;
   Any=false;
   CatalogCount=-1;
   Tick=0;
  }
 }
}
