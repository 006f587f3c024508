/*
 * Tests the UI timing and input plumbing. The tick-driven cadence scheduler fires registered
 * actions by interval, with pause and a clock going backwards. The Escape chain calls handlers in
 * order until one takes the key. Three load gates are checked: cancel-previous, single-flight and
 * generation tickets.
 */
using Mivarel.Application.Ui;
using Mivarel.Presentation;

namespace Mivarel.Tests;

// Cadence scheduler, Escape chain and load gates.
public class NavChromeCadenceTests
{
    [Fact]
    public void Scheduler_FiresOnInterval_HonoursPauseAndClockRollback()
    {
        var scheduler = new UiCadenceScheduler();
        var fired = 0;
        // The anchor starts at tick 0 with a 1 s interval; each base tick returns the keys that
        // fired.
        scheduler.Register("k", () => TimeSpan.FromSeconds(1), () => fired++, nowTickMs: 0);

        Assert.Empty(scheduler.OnBaseTick(500));
        // At 500 ms less than the interval has passed; at 1000 it fires, and the anchor moves to
        // 1000.
        Assert.Equal(new[] { "k" }, scheduler.OnBaseTick(1000));

        scheduler.SetPaused(true);
        // While paused nothing fires, and the anchor stays put, which is why the tick at 2000
        // after resuming still fires.
        Assert.Empty(scheduler.OnBaseTick(5000));
        scheduler.SetPaused(false);

        // The clock going back neither fires nor moves the anchor (still 1000).
        Assert.Empty(scheduler.OnBaseTick(900));
        Assert.Equal(new[] { "k" }, scheduler.OnBaseTick(2000));
        Assert.Equal(2, fired);
    }

    [Fact]
    public void Scheduler_TreatsNonPositiveIntervalAsOneSecond()
    {
        var scheduler = new UiCadenceScheduler();
        scheduler.Register("zero", () => TimeSpan.Zero, () => { }, nowTickMs: 0);

        Assert.Empty(scheduler.OnBaseTick(999));
        // The zero interval counts as 1000 ms, so 999 does not fire and 1000 does.
        Assert.Equal(new[] { "zero" }, scheduler.OnBaseTick(1000));
    }

    [Fact]
    public void EscapeChain_RunsByOrderAndStopsAtFirstHandler()
    {
        var calls = new List<string>();
        var handlers = new IEscapeHandler[]
        {
            new DelegateEscapeHandler(20, () => { calls.Add("late"); return true; }),
            new DelegateEscapeHandler(10, () => { calls.Add("first"); return false; }),
            new DelegateEscapeHandler(15, () => { calls.Add("second"); return true; }),
        };

        // Handlers run by ascending order value, 10 then 15. The handler at 15 returns true, so
        // the one at 20 never runs. An empty chain reports the key as unhandled.
        Assert.True(EscapeHandlerChain.TryHandle(handlers));
        Assert.Equal(new[] { "first", "second" }, calls);
        Assert.False(EscapeHandlerChain.TryHandle(Array.Empty<IEscapeHandler>()));
    }

    [Fact]
    public void LoadGates_CancelPreviousAndSingleFlight()
    {
        using var page = new PageScopedLoadGateState();
        // Each Restart cancels the token it handed out before and returns a fresh one.
        var first = page.Restart();
        var second = page.Restart();
        Assert.True(first.IsCancellationRequested);
        Assert.False(second.IsCancellationRequested);

        var gate = new SingleFlightGateState();
        // The gate admits one holder until Exit is called.
        Assert.True(gate.TryEnter());
        Assert.False(gate.TryEnter());
        gate.Exit();
        Assert.True(gate.TryEnter());

        var generation = new LoadGenerationState();
        var ticket = generation.Bump();
        generation.Bump();
        // Only the ticket from the latest Bump matches.
        Assert.False(generation.Matches(ticket));
        // A ticket taken before Clear stays stale after the next bump.
        generation.Clear();
        generation.Bump();
        Assert.False(generation.Matches(ticket));
    }
}
