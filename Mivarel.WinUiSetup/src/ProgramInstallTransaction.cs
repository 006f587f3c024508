/*
 * Installs a full program zip into a directory as a journaled transaction. Run checks the zip's
 * hash and manifest allowlist, then writes a journal listing payload files that will be new
 * (added) and those already present (baseline). It copies the existing versions into app.prev and
 * marks the backup complete. It then extracts allowlisted entries, writes installed.json, and
 * clears the journal and the failure marker. A Resume run reuses the journal's transaction id,
 * backup folder and lists, and skips the backup if it was marked complete. If a failure follows a
 * finished backup, Rollback deletes the added files and copies app.prev back; if Rollback fails, a
 * failure marker is written and the journal is kept. Constructor options force failures after a
 * number of copies and switch auto-rollback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;

namespace Mivarel.WinUiSetup;

/// <summary>
/// 整包 zip 安装事务：先备份 old payload，再拷贝 new，失败自动回滚。
/// </summary>
public sealed class ProgramInstallTransaction
{
    /// <summary>
    /// When set, the backup or install loop throws as soon as its copy count reaches this value;
    /// null disables the forced failure.
    /// </summary>
    private readonly int? _failAfterBackupCopies;
    private readonly int? _failAfterInstallCopies;
    /// <summary>
    /// When false, Run rethrows install failures without rolling back and leaves the journal in
    /// place.
    /// </summary>
    private readonly bool _autoRollbackOnInstallFailure;
    /// <summary>
    /// Makes Rollback throw on the first file it tries to restore, which drives the failure-marker
    /// path.
    /// </summary>
    private readonly bool _failOnRollbackRestore;

    public ProgramInstallTransaction(
        int? failAfterBackupCopies = null,
        int? failAfterInstallCopies = null,
        bool autoRollbackOnInstallFailure = true,
        bool failOnRollbackRestore = false)
    {
        _failAfterBackupCopies = failAfterBackupCopies;
        _failAfterInstallCopies = failAfterInstallCopies;
        _autoRollbackOnInstallFailure = autoRollbackOnInstallFailure;
        _failOnRollbackRestore = failOnRollbackRestore;
    }

    public ProgramPackageExtractor.ExtractResult Run(
        ProgramInstallMode mode,
        string zipPath,
        string installDir,
        CancellationToken cancellationToken = default,
        IProgress<double>? progress = null)
    {
        if (!File.Exists(zipPath))
        {
            throw new FileNotFoundException("未找到程序整包 zip。", zipPath);
        }

        // The hash is checked before the install directory is even created, so a mismatched zip
        // changes nothing on disk.
        ProgramPackageExtractor.EnsureShaMatchesMeta(zipPath);

        var version = ProgramPackageExtractor.InferVersionFromZipFileName(zipPath);
        var destRoot = Path.GetFullPath(installDir);
        Directory.CreateDirectory(destRoot);
        // The backup folder sits inside the install root; Resume replaces this path with the
        // journal's backup_root.
        var backupRoot = Path.Combine(destRoot, "app.prev");
        var transactionId = Guid.NewGuid().ToString("N");
        var startedAt = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");

        IReadOnlyList<string> added;
        IReadOnlyList<string> baseline;
        bool performBackup;
        // backedUp decides whether the catch block may roll back: until the backup finishes, there
        // is no complete copy of the old files to restore.
        var backedUp = false;

        try
        {
            using var archive = ZipFile.OpenRead(zipPath);
            var allow = ProgramZipManifestGate.ValidateAndGetAllowlist(archive);
            // program_manifest.json always joins the payload, even when the allowlist omits it, so
            // it is backed up, listed in added or baseline, and allowed through extraction.
            var payload = new List<string>(allow);
            if (!payload.Contains("program_manifest.json", StringComparer.OrdinalIgnoreCase))
            {
                payload.Add("program_manifest.json");
            }

            // Reading throws on a corrupt journal, so neither mode proceeds over one.
            var pending = ProgramInstallJournal.TryReadOrThrow(destRoot);
            if (mode == ProgramInstallMode.Resume)
            {
                if (pending == null)
                {
                    throw new InvalidOperationException("Resume 需要有效 pending journal。");
                }

                transactionId = pending.TransactionId;
                startedAt = pending.StartedAt;
                backupRoot = Path.GetFullPath(pending.BackupRoot);
                added = pending.Added.ToList();
                baseline = pending.BaselineManifest.ToList();
                // If the run stopped during backup, RunBackup runs again; it skips files already
                // present in app.prev, so earlier backups of the original files are kept.
                performBackup = !pending.BackupComplete;
                backedUp = pending.BackupComplete;

                if (!Directory.Exists(backupRoot))
                {
                    throw new InvalidOperationException(
                        "Resume 时 backup_root 不存在，拒绝继续以免用半更新目录重建基线。");
                }
            }
            else
            {
                if (pending != null)
                {
                    throw new InvalidOperationException("安装目录已有 pending，Fresh 前应先 Recover/Rollback。");
                }

                // Any leftover app.prev is wiped, so the folder holds only this run's backup.
                if (Directory.Exists(backupRoot))
                {
                    Directory.Delete(backupRoot, true);
                }

                Directory.CreateDirectory(backupRoot);
                // Both lists are computed before any file changes. For example, payload [a.dll,
                // b.dll, program_manifest.json] with only a.dll on disk gives added [b.dll,
                // program_manifest.json] and baseline [a.dll], plus installed.json if that file
                // exists.
                added = ComputeAdded(destRoot, payload);
                baseline = ComputeBaseline(destRoot, payload);
                performBackup = true;
                // The journal is written before the backup starts, so an interruption at any later
                // point leaves a pending file that blocks launch.
                WriteJournal(destRoot, version, zipPath, startedAt, transactionId, backupRoot, backupComplete: false, added, baseline);
            }

            var backupCopies = 0;
            if (performBackup)
            {
                backupCopies = RunBackup(destRoot, backupRoot, payload);
                // The second write sets backup_complete, so a later Resume skips the backup step.
                WriteJournal(destRoot, version, zipPath, startedAt, transactionId, backupRoot, backupComplete: true, added, baseline);
                backedUp = true;
            }

            var copied = ApplyInstallCopies(archive, destRoot, payload, progress, cancellationToken);
            ProgramPackageExtractor.WriteInstalledJsonPublic(destRoot, version, copied);
            // The journal is cleared only after installed.json is written; a failure before this
            // point still counts as an install failure and triggers rollback.
            ProgramInstallJournal.Clear(destRoot);
            ProgramInstallFailureMarker.Clear(destRoot);
            // app.prev is removed only when empty, meaning nothing was backed up; otherwise the
            // previous files stay there.
            TryRemoveEmptyBackupRoot(backupRoot);

            if (progress != null)
            {
                progress.Report(100);
            }

            return new ProgramPackageExtractor.ExtractResult(version, zipPath, copied, backupCopies);
        }
        catch (Exception ex)
        {
            // Rollback needs the journal, so it is read again here; if it is gone, no rollback
            // happens and the original exception is rethrown.
            if (_autoRollbackOnInstallFailure && backedUp)
            {
                var pending = ProgramInstallJournal.TryReadOrThrow(destRoot);
                if (pending != null)
                {
                    SetupLog.Warn("安装拷贝失败，开始自动回滚。", ex);
                    try
                    {
                        Rollback(destRoot);
                        SetupLog.Info("安装自动回滚成功。");
                    }
                    catch (Exception rollbackEx)
                    {
                        ProgramInstallFailureMarker.Write(
                            destRoot,
                            "auto_rollback",
                            "安装失败且自动回滚失败；已保留 pending 与 app.prev。",
                            backupRoot,
                            rollbackEx.Message);
                        SetupLog.Error("安装自动回滚失败。", rollbackEx);
                        // Both the install error and the rollback error are surfaced; when
                        // rollback succeeds, the throw below rethrows only the original error.
                        throw new AggregateException(
                            "安装失败且回滚失败；请保留 app.prev / pending-update.json 后重装或人工恢复。",
                            ex,
                            rollbackEx);
                    }
                }
            }

            throw;
        }
    }

    /// <summary>
    /// Deletes non-recursively, and only after confirming the folder is empty; a failure is logged
    /// instead of thrown because the install has already succeeded.
    /// </summary>
    private static void TryRemoveEmptyBackupRoot(string backupRoot)
    {
        if (!Directory.Exists(backupRoot))
        {
            return;
        }

        if (Directory.EnumerateFileSystemEntries(backupRoot).Any())
        {
            return;
        }

        try
        {
            Directory.Delete(backupRoot, false);
        }
        catch (Exception ex)
        {
            SetupLog.Warn("删除空 app.prev 失败。path=" + backupRoot, ex);
        }
    }

    /// <summary>按 pending manifest 恢复 old payload（不依赖 zip）。</summary>
    public void Rollback(string installDir)
    {
        var destRoot = Path.GetFullPath(installDir);
        var snap = ProgramInstallJournal.TryReadOrThrow(destRoot)
                   ?? throw new InvalidOperationException("无 pending，无法回滚。");

        var backupRoot = Path.GetFullPath(snap.BackupRoot);

        try
        {
            // Files the install created are removed first, and each journal path is checked again
            // before it is resolved under the root.
            foreach (var rel in snap.Added)
            {
                var norm = ProgramZipManifestGate.NormalizeSafeRelativePath(rel, "added");
                var target = InstallPathSecurity.ResolveUnderRoot(destRoot, norm);
                if (File.Exists(target))
                {
                    File.Delete(target);
                }
            }

            // Every file in app.prev is copied back to its relative location, overwriting the new
            // version; files with no backup copy are left as they are.
            if (Directory.Exists(backupRoot))
            {
                foreach (var filePath in Directory.EnumerateFiles(backupRoot, "*", SearchOption.AllDirectories))
                {
                    if (_failOnRollbackRestore)
                    {
                        throw new IOException("TEST_FAIL_ON_ROLLBACK_RESTORE");
                    }

                    var rel = Path.GetRelativePath(backupRoot, filePath).Replace('\\', '/');
                    var target = InstallPathSecurity.ResolveUnderRoot(destRoot, rel);
                    var dir = Path.GetDirectoryName(target);
                    if (!string.IsNullOrEmpty(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }

                    File.Copy(filePath, target, true);
                }
            }

            // The journal and marker are cleared only after every restore succeeds; any exception
            // keeps them and writes a rollback failure marker.
            ProgramInstallJournal.Clear(destRoot);
            ProgramInstallFailureMarker.Clear(destRoot);
        }
        catch (Exception ex)
        {
            ProgramInstallFailureMarker.Write(
                destRoot,
                "rollback",
                "回滚恢复失败；已保留 backup 与 pending，禁止静默吞掉。",
                backupRoot,
                ex.Message);
            SetupLog.Error("Rollback 失败。", ex);
            throw;
        }
    }

    /// <summary>
    /// Copies each existing payload file, plus installed.json, to the same relative path under
    /// backupRoot, and returns how many files were newly copied.
    /// </summary>
    private int RunBackup(string installDir, string backupRoot, IReadOnlyList<string> payload)
    {
        var backedUp = 0;

        void BackupIfExists(string relativeForwardSlash)
        {
            var normalized = ProgramZipManifestGate.NormalizeSafeRelativePath(relativeForwardSlash, "backup");
            var current = Path.GetFullPath(Path.Combine(installDir, normalized.Replace('/', Path.DirectorySeparatorChar)));
            InstallPathSecurity.EnsureUnderRoot(installDir, current);
            if (!File.Exists(current))
            {
                return;
            }

            EnsureNoReparseAlongPath(installDir, current);
            var backupPath = Path.GetFullPath(Path.Combine(backupRoot, normalized.Replace('/', Path.DirectorySeparatorChar)));
            InstallPathSecurity.EnsureUnderRoot(backupRoot, backupPath);
            var parent = Path.GetDirectoryName(backupPath);
            if (!string.IsNullOrEmpty(parent))
            {
                Directory.CreateDirectory(parent);
            }

            // Existing backups are never overwritten, so on a resumed backup the first copy of an
            // original file is kept, and only new copies are counted.
            if (!File.Exists(backupPath))
            {
                File.Copy(current, backupPath, false);
                backedUp++;
                if (_failAfterBackupCopies is { } limit && backedUp >= limit)
                {
                    throw new InvalidOperationException("TEST_FAIL_AFTER_BACKUP:" + backedUp);
                }
            }
        }

        Directory.CreateDirectory(backupRoot);
        foreach (var rel in payload)
        {
            BackupIfExists(rel);
        }

        // installed.json is not part of the payload but the install rewrites it, so it is backed
        // up here; program_manifest.json is already in the payload, so this call finds its backup
        // present and skips it.
        BackupIfExists("installed.json");
        BackupIfExists("program_manifest.json");
        return backedUp;
    }

    /// <summary>
    /// Extracts every archive entry except directories and entries that ShouldSkipEntry excludes;
    /// any other entry outside the payload aborts with InvalidDataException.
    /// </summary>
    private int ApplyInstallCopies(
        ZipArchive archive,
        string installDir,
        IReadOnlyList<string> payload,
        IProgress<double>? progress,
        CancellationToken cancellationToken)
    {
        var want = new HashSet<string>(payload, StringComparer.OrdinalIgnoreCase);
        // total is the distinct payload count, with a minimum of 1 to avoid dividing by zero; for
        // example, with 4 payload files, progress reports 75 after 3 extractions.
        var total = Math.Max(1, want.Count);
        var copied = 0;

        foreach (var entry in archive.Entries)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // Backslashes are unified and leading slashes stripped before the directory-entry
            // check and the allowlist lookup.
            var name = entry.FullName.Replace('\\', '/').TrimStart('/');
            if (string.IsNullOrEmpty(entry.Name) || name.EndsWith('/'))
            {
                continue;
            }

            if (ProgramPackageExtractor.ShouldSkipEntry(name))
            {
                continue;
            }

            var rel = ProgramZipManifestGate.NormalizeSafeRelativePath(name, "zip entry");
            if (!want.Contains(rel))
            {
                throw new InvalidDataException("拒绝解压未纳入 allowlist 的 zip entry。path=" + rel);
            }

            var destPath = InstallPathSecurity.ResolveUnderRoot(installDir, rel);
            // Every existing component from the target up to the root is checked, so extraction
            // does not follow a link placed inside the tree.
            EnsureNoReparseAlongPath(installDir, destPath);
            var parent = Path.GetDirectoryName(destPath);
            if (!string.IsNullOrEmpty(parent))
            {
                Directory.CreateDirectory(parent);
            }

            entry.ExtractToFile(destPath, true);
            copied++;

            if (progress != null)
            {
                progress.Report(100.0 * copied / total);
            }

            if (_failAfterInstallCopies is { } limit && copied >= limit)
            {
                throw new InvalidOperationException("TEST_FAIL_AFTER_INSTALL:" + copied);
            }
        }

        return copied;
    }

    /// <summary>
    /// Payload files that are absent before the install; Rollback deletes exactly these.
    /// </summary>
    private static IReadOnlyList<string> ComputeAdded(string installDir, IReadOnlyList<string> payload)
    {
        var added = new List<string>();
        foreach (var rel in payload)
        {
            var normalized = ProgramZipManifestGate.NormalizeSafeRelativePath(rel, "added");
            var current = Path.GetFullPath(Path.Combine(installDir, normalized.Replace('/', Path.DirectorySeparatorChar)));
            if (!File.Exists(current))
            {
                added.Add(normalized);
            }
        }

        return added;
    }

    /// <summary>
    /// Payload files that are already present, plus installed.json if it exists.
    /// </summary>
    private static IReadOnlyList<string> ComputeBaseline(string installDir, IReadOnlyList<string> payload)
    {
        var baseline = new List<string>();
        foreach (var rel in payload)
        {
            var normalized = ProgramZipManifestGate.NormalizeSafeRelativePath(rel, "baseline");
            var current = Path.GetFullPath(Path.Combine(installDir, normalized.Replace('/', Path.DirectorySeparatorChar)));
            if (File.Exists(current))
            {
                baseline.Add(normalized);
            }
        }

        var installedPath = Path.Combine(installDir, "installed.json");
        if (File.Exists(installedPath))
        {
            baseline.Add("installed.json");
        }

        return baseline;
    }

    private static void WriteJournal(
        string installDir,
        string version,
        string zipPath,
        string startedAt,
        string transactionId,
        string backupRoot,
        bool backupComplete,
        IReadOnlyList<string> added,
        IReadOnlyList<string> baseline)
    {
        // package_kind is always "full", and the staging_dir field holds the zip's full path.
        var snap = new ProgramInstallJournal.Snapshot(
            ProgramInstallJournal.SchemaVersion,
            version,
            "full",
            Path.GetFullPath(zipPath),
            startedAt,
            transactionId,
            Path.GetFullPath(backupRoot),
            backupComplete,
            added,
            baseline);
        ProgramInstallJournal.Write(installDir, snap);
    }

    /// <summary>
    /// Walks from the candidate up through its parents and throws if any existing file or directory
    /// has the ReparsePoint attribute. It stops at installRoot, compared case-insensitively and
    /// ignoring trailing separators, or at the volume root. For example, with root C:\app and
    /// candidate C:\app\bin\x.dll, it checks x.dll, then bin, then C:\app itself.
    /// </summary>
    internal static void EnsureNoReparseAlongPath(string installRoot, string candidateFullPath)
    {
        var rootFull = Path.GetFullPath(installRoot).TrimEnd('\\', '/');
        var check = Path.GetFullPath(candidateFullPath);
        while (true)
        {
            if (File.Exists(check) || Directory.Exists(check))
            {
                var at = File.GetAttributes(check);
                if ((at & FileAttributes.ReparsePoint) != 0)
                {
                    throw new InvalidDataException("拒绝通向 reparse point 的安装路径。path=" + check);
                }
            }

            if (string.Equals(check.TrimEnd('\\', '/'), rootFull, StringComparison.OrdinalIgnoreCase))
            {
                break;
            }

            var parent = Path.GetDirectoryName(check);
            if (string.IsNullOrEmpty(parent) || string.Equals(parent, check, StringComparison.OrdinalIgnoreCase))
            {
                break;
            }

            check = parent;
        }
    }
}
