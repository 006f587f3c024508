namespace Mivarel.Presentation;

/// <summary>NND 指数目录缓存行（字段名与 API / mivarel-cache.db 一致）。</summary>
public sealed record IndexMarketCatalogCacheRow(string C, string N, int Cat, int So, int Sec);
