/*
 * Mutable favorites list holding an id, a name, creation and modification times, its funds and an
 * IsDeleted flag that is false unless set. Funds starts as an empty array when
 * default-constructed, but the constructor or setter can still assign null.
 */
using System;
using System.Collections.Generic;

namespace Mivarel.Application.Accounts;

public sealed class OtherFavoriteListRecord
{
    public string Id { get; set; } = "";
    public string Name { get; set; } = "";
    public DateTime CreatedAt { get; set; }
    public DateTime ModifiedAt { get; set; }
    public IReadOnlyList<OtherFavoriteFundRecord> Funds { get; set; } = Array.Empty<OtherFavoriteFundRecord>();
    public bool IsDeleted { get; set; }

    public OtherFavoriteListRecord()
    {
    }

    public OtherFavoriteListRecord(string id, string name, DateTime createdAt, DateTime modifiedAt, IReadOnlyList<OtherFavoriteFundRecord> funds, bool isDeleted = false)
    {
        Id = id;
        Name = name;
        CreatedAt = createdAt;
        ModifiedAt = modifiedAt;
        Funds = funds;
        IsDeleted = isDeleted;
    }
}
