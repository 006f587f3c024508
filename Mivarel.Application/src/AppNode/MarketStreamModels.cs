/*
 * Two stream event records deriving from MarketStreamEvent: one wraps a minute batch, and the
 * other wraps a daily batch delivered as a daily patch event.
 */
using System.Buffers;
using System.Buffers.Text;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading.Channels;

namespace Mivarel.Application.AppNode;

public sealed record MarketStreamMinuteBatchEvent(MarketMinuteBatch Batch) : MarketStreamEvent;

public sealed record MarketStreamDailyPatchEvent(MarketDailyBatch Batch) : MarketStreamEvent;
