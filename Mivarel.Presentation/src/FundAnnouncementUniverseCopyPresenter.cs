/*
 * Returns the display label for each announcement universe, looked up from UiMessages by key with
 * a Chinese fallback and re-read on every access.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>三个 universe 的中文标签。</summary>
public static class FundAnnouncementUniverseCopyPresenter
{
    public static string Collective => UiMessages.Get("FundAnnouncementUniverseCollective", "集合理财公告");
    public static string Private => UiMessages.Get("FundAnnouncementUniversePrivate", "私募公告");
    public static string Public => UiMessages.Get("FundAnnouncementUniversePublic", "公募公告");
}
