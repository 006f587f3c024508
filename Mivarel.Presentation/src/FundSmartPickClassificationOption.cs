using System.Collections.Generic;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>智能选基分类下拉选项模型。</summary>
public sealed record FundSmartPickClassificationOption(string Id, string Label, params IReadOnlyList<string> NameHints);
