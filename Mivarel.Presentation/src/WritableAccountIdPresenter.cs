/*
 * Picks the account id to write to. It uses the default id if a non-deleted account has it,
 * otherwise the first non-deleted account in list order. When the list is empty or every account
 * is deleted, it returns 0.
 */
using System;
using System.Linq;
using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

/// <summary>本地兼容账户文件中当前可写账户 id（对齐 Wails ResolveWritableAccountID）。</summary>
public static class WritableAccountIdPresenter
{
    public static int Resolve(LegacyAccountFileData file)
    {
        ArgumentNullException.ThrowIfNull(file);
        if (file.Accounts.Any(a => a.AccountId == file.DefaultAccountId && !a.IsDeleted))
            return file.DefaultAccountId;
        return file.Accounts.FirstOrDefault(a => !a.IsDeleted)?.AccountId ?? 0;
    }
}
