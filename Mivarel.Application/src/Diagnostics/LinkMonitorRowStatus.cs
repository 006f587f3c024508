/*
 * Outcome of one link monitor row: passed, failed or skipped.
 */
namespace Mivarel.Application.Diagnostics;

public enum LinkMonitorRowStatus
{
    Ok,
    Fail,
    Skip,
}
