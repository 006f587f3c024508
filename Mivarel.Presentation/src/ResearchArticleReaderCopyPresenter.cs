/*
 * Reader-shell texts for a research article: a fixed parse-failure notice, and a load-failure
 * template whose {0} receives the caller's message.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>研报正文壳文案；客户端正文滚动仅在本切片内浏览。</summary>
public static class ResearchArticleReaderCopyPresenter
{
    public static string BodyParseFailed => UiMessages.Get("ResearchArticleReaderBodyParseFailed", "未能解析正文，请稍后重试。");

    public static string FormatBodyLoadFailed(string message)
        => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("ResearchArticleReaderFormatBodyLoadFailed", "正文加载失败：{0}"), message);
}
