/*
 * Builds a fixed-size installer wizard with three phases: choosing a path, showing progress and
 * completion. It moves between them by toggling the visibility of one set of controls rather than
 * swapping pages. The install work lives in SetupWizardInstallFlow, which receives this form as
 * its ISetupWizardInstallHost. Through that interface it reads the path and shortcut choices,
 * switches phases, reports progress and gets a cancellation source that the footer's cancel button
 * triggers. Footer clicks are routed by the current phase, and command-line options can start work
 * automatically once the form is shown. The brand logo comes from embedded resources or a file, is
 * scaled to the screen DPI and is reused as the window icon.
 */
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Drawing = System.Drawing;

namespace Mivarel.WinUiSetup.UI;

internal sealed class SetupWizardForm : Form, ISetupWizardInstallHost
{
    private readonly SetupCli _cli;
    private readonly SetupWizardInstallFlow _installFlow;
    private Drawing.Icon? _ownedIcon;
    private readonly PictureBox _logo = new();
    private readonly Label _product = new();
    private readonly Label _title = new();
    private readonly Label _stageText = new();
    private readonly Label _pathText = new();
    private readonly Label _hintText = new();
    private readonly Label _percent = new();
    private readonly RoundedPanel _pathHost = new();
    private readonly TextBox _pathBox = new();
    private readonly SlimButton _browse = new();
    private readonly SlimButton _primary = new();
    private readonly SlimButton _secondary = new();
    private readonly SlimButton _retrySlim = new();
    private readonly SlimProgressBar _bar = new();
    private readonly CheckBox _launchCheck = new();
    private readonly CheckBox _desktopShortcut = new();
    private readonly CheckBox _startMenuShortcut = new();

    /// <summary>
    /// Current wizard phase. Only ShowPhase sets it; the footer handlers and IsProgressPhase read
    /// it to decide what a click means.
    /// </summary>
    private Phase _phase;
    /// <summary>
    /// Created by BeginWork for each unit of work and disposed by EndWork. During the progress
    /// phase the cancel button cancels it; while it is null, that click does nothing.
    /// </summary>
    private CancellationTokenSource? _cts;
    private string? _installedDir;
    /// <summary>
    /// Whether post-install data preparation succeeded. In the done phase, true hides the retry
    /// button and hint and makes the launch checkbox start checked.
    /// </summary>
    private bool _slimBootReady;

    /// <summary>
    /// Required because Bitmap.GetHicon returns an unmanaged icon handle that must be released with
    /// DestroyIcon.
    /// </summary>
    [DllImport("user32.dll", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool DestroyIcon(nint hIcon);

    public SetupWizardForm(SetupCli? cli = null)
    {
        // With no options passed, a default SetupCli is used so the form can run on its own.
        _cli = cli ?? new SetupCli();
        // The flow keeps this form as its host, and the Shown and click handlers below call into
        // it.
        _installFlow = new SetupWizardInstallFlow(this);

        // Layout is suspended while the controls are positioned and added, then resumed once with
        // a single layout pass.
        SuspendLayout();

        Text = "基金大师";
        StartPosition = FormStartPosition.CenterScreen;
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        ClientSize = SetupWizardLayout.ClientSize;
        BackColor = SetupTheme.Bg;
        ForeColor = SetupTheme.Text;
        Font = SetupTheme.Meta();
        AutoScaleMode = AutoScaleMode.Dpi;
        AutoScaleDimensions = new Drawing.SizeF(96f, 96f);

        // Header：本地 Assets logo + 大写字重品牌字（无外链），
        // 与正文 leftMargin 同一左缘（兼容动画 logo 超出 host）。
        // logo 与标题缺任一，标题左移顶替 logo 空位（见 SetupWizardLayout）。
        bool hasLogo = HasBrandLogoSource();
        _logo.Location = SetupWizardLayout.LogoLocation;
        _logo.Size = SetupWizardLayout.LogoSize;
        _logo.SizeMode = PictureBoxSizeMode.StretchImage;
        _logo.BackColor = SetupTheme.Bg;
        _logo.Visible = hasLogo;
        _product.AutoSize = false;
        _product.Location = SetupWizardLayout.ProductLocation(hasLogo);
        _product.Size = SetupWizardLayout.ProductSize;
        _product.Font = SetupTheme.Product();
        _product.ForeColor = SetupTheme.Text;
        _product.TextAlign = Drawing.ContentAlignment.MiddleLeft;
        _product.Text = "基金大师";

        var header = new Panel
        {
            Location = SetupWizardLayout.HeaderRuleLocation,
            Size = SetupWizardLayout.HeaderRuleSize,
            BackColor = SetupTheme.Border,
        };

        _title.AutoSize = false;
        _title.Location = SetupWizardLayout.TitleLocation;
        _title.Size = SetupWizardLayout.TitleSize;
        _title.Font = SetupTheme.Meta();
        _title.ForeColor = SetupTheme.Text;
        _title.TextAlign = Drawing.ContentAlignment.MiddleLeft;

        // 路径区：自绘圆角框 host + 镶嵌无边框 TextBox，顺利文本垂直居中（WinForms 无 TextAlign）
        _pathHost.Location = SetupWizardLayout.PathHostLocation;
        _pathHost.Size = SetupWizardLayout.PathHostSize;
        _pathBox.BorderStyle = BorderStyle.None;
        _pathBox.BackColor = SetupTheme.Bg;
        _pathBox.ForeColor = SetupTheme.Text;
        _pathBox.Font = SetupTheme.Body();
        // A detected existing installation wins: its path is shown and the command-line directory
        // is ignored. Otherwise the command-line directory is used, or the default program root
        // when that is blank.
        ExistingInstallGate.Result existingGate = ExistingInstallGate.Probe();
        if (existingGate.Kind != ExistingInstallGate.Kind.None && !string.IsNullOrWhiteSpace(existingGate.Path))
        {
            _pathBox.Text = existingGate.Path!;
        }
        else
        {
            _pathBox.Text = string.IsNullOrWhiteSpace(_cli.InstallDir)
                ? SetupPaths.DefaultProgramRoot
                : _cli.InstallDir;
        }

        _pathHost.Controls.Add(_pathBox);
        // Re-centring runs on every host resize, and ShowPhase repeats it when entering the path
        // phase, so the text box stays centred after any later size change.
        _pathHost.SizeChanged += (_, _) => _pathHost.CenterChildVertically(_pathBox);

        _browse.Text = "更改…";
        _browse.Primary = false;
        _browse.Location = SetupWizardLayout.BrowseLocation;
        _browse.Size = SetupWizardLayout.BrowseSize;
        _browse.Click += (_, _) => BrowsePath();

        // 快捷方式勾选
        _desktopShortcut.Text = "创建桌面快捷方式";
        _desktopShortcut.Location = SetupWizardLayout.DesktopShortcutLocation;
        _desktopShortcut.Size = SetupWizardLayout.ShortcutSize;
        _desktopShortcut.Font = SetupTheme.Meta();
        _desktopShortcut.FlatStyle = FlatStyle.Flat;
        _desktopShortcut.ForeColor = SetupTheme.Text;
        _desktopShortcut.BackColor = SetupTheme.Bg;
        // Shortcut defaults come from the command line; the install flow reads and may overwrite
        // them through the host interface.
        _desktopShortcut.Checked = _cli.DesktopShortcut;

        _startMenuShortcut.Text = "创建开始菜单快捷方式";
        _startMenuShortcut.Location = SetupWizardLayout.StartMenuShortcutLocation;
        _startMenuShortcut.Size = SetupWizardLayout.ShortcutSize;
        _startMenuShortcut.Font = SetupTheme.Meta();
        _startMenuShortcut.FlatStyle = FlatStyle.Flat;
        _startMenuShortcut.ForeColor = SetupTheme.Text;
        _startMenuShortcut.BackColor = SetupTheme.Bg;
        _startMenuShortcut.Checked = _cli.StartMenuShortcut;

        _stageText.Visible = false;
        _stageText.AutoSize = false;
        _stageText.Location = SetupWizardLayout.StageTextLocation;
        _stageText.Size = SetupWizardLayout.StageTextSize;
        _stageText.Font = SetupTheme.Body();
        _stageText.ForeColor = SetupTheme.TextMuted;
        _stageText.TextAlign = Drawing.ContentAlignment.MiddleLeft;

        _bar.Location = SetupWizardLayout.ProgressBarLocation;
        _bar.Size = SetupWizardLayout.ProgressBarSize;
        _percent.AutoSize = false;
        _percent.Location = SetupWizardLayout.PercentLocation;
        _percent.Size = SetupWizardLayout.PercentSize;
        _percent.Font = SetupTheme.Meta();
        _percent.ForeColor = SetupTheme.TextMuted;
        _percent.TextAlign = Drawing.ContentAlignment.MiddleRight;

        // 完成页内容
        _pathText.AutoSize = false;
        _pathText.Location = SetupWizardLayout.DonePathLocation;
        _pathText.Size = SetupWizardLayout.DonePathSize;
        _pathText.Font = SetupTheme.Body();
        _pathText.ForeColor = SetupTheme.Text;
        _pathText.TextAlign = Drawing.ContentAlignment.MiddleLeft;
        _pathText.AutoEllipsis = true;

        _hintText.AutoSize = false;
        _hintText.Location = SetupWizardLayout.HintLocation;
        _hintText.Size = SetupWizardLayout.HintSize;
        _hintText.Font = SetupTheme.Meta();
        _hintText.ForeColor = SetupTheme.TextMuted;
        _hintText.TextAlign = Drawing.ContentAlignment.MiddleLeft;
        // Fixed message, shown only in the done phase when data preparation has not succeeded.
        _hintText.Text = "基础数据未准备成功，可点「重试」或稍后自动续传";

        _launchCheck.Text = "完成后启动基金大师";
        _launchCheck.Location = SetupWizardLayout.LaunchCheckLocation;
        _launchCheck.Size = SetupWizardLayout.LaunchCheckSize;
        _launchCheck.Font = SetupTheme.Meta();
        _launchCheck.FlatStyle = FlatStyle.Flat;
        _launchCheck.ForeColor = SetupTheme.Text;
        _launchCheck.BackColor = SetupTheme.Bg;

        _retrySlim.Text = "重试";
        _retrySlim.Primary = false;
        _retrySlim.Location = SetupWizardLayout.RetryLocation;
        _retrySlim.Size = SetupWizardLayout.RetrySize;
        // The retry button is visible only in the done phase while data is not ready, and
        // SetFooterBusy disables it while work runs.
        _retrySlim.Click += async (_, _) => await _installFlow.RetrySlimBootAsync();

        _secondary.Text = "取消";
        _secondary.Primary = false;
        _secondary.Location = SetupWizardLayout.SecondaryLocation;
        _secondary.Size = SetupWizardLayout.SecondarySize;
        _secondary.Click += (_, _) => OnSecondary();

        _primary.Text = "安装";
        _primary.Primary = true;
        _primary.Location = SetupWizardLayout.PrimaryLocation;
        _primary.Size = SetupWizardLayout.PrimarySize;
        // OnPrimaryAsync decides what the click does based on the current phase.
        _primary.Click += async (_, _) => await OnPrimaryAsync();

        Controls.Add(_logo);
        Controls.Add(_product);
        Controls.Add(header);
        Controls.Add(_title);
        Controls.Add(_pathHost);
        Controls.Add(_browse);
        Controls.Add(_desktopShortcut);
        Controls.Add(_startMenuShortcut);
        Controls.Add(_stageText);
        Controls.Add(_bar);
        Controls.Add(_percent);
        Controls.Add(_pathText);
        Controls.Add(_hintText);
        Controls.Add(_launchCheck);
        Controls.Add(_retrySlim);
        Controls.Add(_secondary);
        Controls.Add(_primary);

        ResumeLayout(performLayout: true);

        // The wizard always opens on the path phase; automatic runs switch phases later from the
        // Shown handler.
        ShowPhase(Phase.Path);

        // Work starts only after the form is first displayed. Post-install mode runs only when
        // auto-install is also set, and with neither flag the wizard waits for the user.
        Shown += async (_, _) =>
        {
            if (_cli.PostInstall && _cli.AutoInstall)
            {
                await _installFlow.RunPostInstallAsync();
            }
            else if (_cli.AutoInstall)
            {
                await _installFlow.RunInstallAsync();
            }
        };
    }

    /// <summary>
    /// Releases the cloned window icon and the scaled logo bitmap, both created by ApplyBrandLogo.
    /// The image is detached from the PictureBox before disposal so the control no longer
    /// references a freed bitmap.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _ownedIcon?.Dispose();
            _ownedIcon = null;
            if (_logo.Image is not null)
            {
                var logoImage = _logo.Image;
                _logo.Image = null;
                logoImage.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    /// <summary>预览：显式切换向导阶段（spec UI 全生命周期）。</summary>
    internal void ApplyPreviewState(string phase)
    {
        // A null or unrecognised phase name falls back to the path phase, which also logs measured
        // layout sizes. "done" and "done_pending" differ only in whether data counts as ready,
        // which controls the retry button, hint and launch checkbox default.
        switch ((phase ?? string.Empty).Trim().ToLowerInvariant())
        {
            case "progress":
                ShowPhase(Phase.Progress);
                SetInstallStage("正在准备数据");
                SetProgress(45);
                break;
            // Sets the installed directory and readiness before ShowPhase, because ShowPhase reads
            // both when building the done page.
            case "done":
                _installedDir = SetupPaths.DefaultProgramRoot;
                _slimBootReady = true;
                ShowPhase(Phase.Done);
                break;
            case "done_pending":
                _installedDir = SetupPaths.DefaultProgramRoot;
                _slimBootReady = false;
                ShowPhase(Phase.Done);
                break;
            default:
                ShowPhase(Phase.Path);
                SetupLog.Info("preview 布局：client=" + ClientSize +
                    " textbox=" + _pathBox.Bounds +
                    " footer=" + _primary.Bounds +
                    " title9F=" + TextRenderer.MeasureText("安装位置", SetupTheme.Meta()).Height +
                    " product18F=" + TextRenderer.MeasureText("基金大师", SetupTheme.Product()).Height +
                    " hint9F宽=" + TextRenderer.MeasureText(_hintText.Text, SetupTheme.Meta()).Width +
                    "（可用 " + 512 + "）");
                break;
        }
    }

    // Mono's Windows Forms has no Control.DeviceDpi: the DPI is read from the form's graphics.
    private new int DeviceDpi { get { using var g = CreateGraphics(); return (int)Math.Round(g.DpiX); } }

    /// <summary>
    /// The logo is rendered once the window handle exists, since its pixel size depends on the DPI
    /// read from the form's graphics.
    /// </summary>
    protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated(e);
        ApplyBrandLogo();
    }

    /// <summary>
    /// Only answers whether a logo exists, for the constructor's layout choice. The stream is
    /// opened without logging and disposed at once, and ApplyBrandLogo opens it again.
    /// </summary>
    private static bool HasBrandLogoSource()
    {
        using var stream = OpenLogoStream(log: false);
        return stream is not null;
    }

    private void ApplyBrandLogo()
    {
        try
        {
            using var stream = OpenLogoStream();
            // With no source, the logo stays hidden as set up in the constructor and no icon is
            // assigned.
            if (stream is null)
            {
                SetupLog.Info("未找到 logo 资源，header 左移不留空位");
                return;
            }
            using var source = new Drawing.Bitmap(stream);
            // PictureBox 容器恒 40px 逻辑；按 DeviceDpi 渲染物理 Bitmap（不依赖 WinForms 高 DPI 图片自缩放）。
            // 例：96→40，120→50(150%)，144→60(200%)。
            int logoPhysical = Math.Max(40, (int)Math.Round(40d * DeviceDpi / 96d));
            // The PictureBox owns the scaled bitmap; it is disposed when replaced here or in
            // Dispose.
            var scaled = ScaleHighQuality(source, logoPhysical, logoPhysical);
            _logo.Image?.Dispose();
            _logo.Image = scaled;
            // The 32×32 window icon is scaled from the already-scaled logo, not from the original
            // source.
            using var iconBitmap = ScaleHighQuality(scaled, 32, 32);
            // GetHicon allocates an unmanaged handle that Icon.FromHandle does not own. The icon
            // is therefore cloned into a separate copy before the finally block destroys the
            // handle.
            nint hIcon = iconBitmap.GetHicon();
            try
            {
                using var icon = Drawing.Icon.FromHandle(hIcon);
                _ownedIcon?.Dispose();
                _ownedIcon = (Drawing.Icon)icon.Clone();
                Icon = _ownedIcon;
            }
            finally
            {
                _ = DestroyIcon(hIcon);
            }
            SetupLog.Info("logo 已按 DPI 渲染：deviceDpi=" + DeviceDpi +
                " physical=" + logoPhysical + " box=" + _logo.Width + "x" + _logo.Height);
        }
        catch (Exception ex)
        {
            // Any failure in decoding, scaling or icon creation is logged and the wizard
            // continues; steps that finished before the failure stay applied.
            SetupLog.Error("加载品牌 logo 失败", ex);
        }
    }

    /// <summary>
    /// Returns the first match found in order: exact resource names first, then, for each file name
    /// in turn, a case-insensitive suffix scan of all resources followed by a file in the Assets
    /// folder under the base directory. The caller must dispose the returned stream; null means
    /// nothing was found.
    /// </summary>
    private static Stream? OpenLogoStream(bool log = true)
    {
        var assembly = typeof(SetupWizardForm).Assembly;
        var resourceCandidates = new[]
        {
            "Mivarel.WinUiSetup.Assets.GalmeraLogoIconOnly.512.png",
            "Mivarel.WinUiSetup.Assets.GalmeraLogoIconOnly.png",
        };
        foreach (var name in resourceCandidates)
        {
            var stream = assembly.GetManifestResourceStream(name);
            if (stream is not null)
            {
                if (log) SetupLog.Info("logo 取自嵌入资源：" + name);
                return stream;
            }
        }
        // Because the resource scan and the file check alternate per name, a file matching the
        // first name is preferred over a resource matching only the second.
        foreach (var suffix in new[]
            {
                "GalmeraLogoIconOnly.512.png",
                "GalmeraLogoIconOnly.png",
            })
        {
            foreach (var resourceName in assembly.GetManifestResourceNames())
            {
                if (!resourceName.EndsWith(suffix, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                var stream = assembly.GetManifestResourceStream(resourceName);
                if (stream is not null)
                {
                    if (log) SetupLog.Info("logo 取自嵌入资源（扫描命中）：" + resourceName);
                    return stream;
                }
            }

            var file = Path.Combine(AppContext.BaseDirectory, "Assets", suffix);
            if (File.Exists(file))
            {
                if (log) SetupLog.Info("logo 取自文件：" + file);
                return File.OpenRead(file);
            }
        }
        return null;
    }

    /// <summary>
    /// Draws src into a new premultiplied-ARGB bitmap of exactly width×height on a transparent
    /// background, using bicubic sampling and high-quality compositing. The caller owns the
    /// returned bitmap.
    /// </summary>
    private static Drawing.Bitmap ScaleHighQuality(Drawing.Image src, int width, int height)
    {
        // ClientSize 已是物理像素（AutoScaleMode=Dpi），最终尺寸 = 容器尺寸，Stretch 近 1:1。
        var bitmap = new Drawing.Bitmap(width, height, Drawing.Imaging.PixelFormat.Format32bppPArgb);
        // Copies the source's DPI metadata; drawing into an explicit destination rectangle still
        // fills exactly width×height pixels.
        bitmap.SetResolution(src.HorizontalResolution, src.VerticalResolution);
        using var g = Drawing.Graphics.FromImage(bitmap);
        g.Clear(Drawing.Color.Transparent);
        g.CompositingMode = Drawing.Drawing2D.CompositingMode.SourceOver;
        g.CompositingQuality = Drawing.Drawing2D.CompositingQuality.HighQuality;
        g.InterpolationMode = Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
        g.SmoothingMode = Drawing.Drawing2D.SmoothingMode.HighQuality;
        g.PixelOffsetMode = Drawing.Drawing2D.PixelOffsetMode.HighQuality;
        g.DrawImage(src, new Drawing.Rectangle(0, 0, width, height));
        return bitmap;
    }

    /// <summary>
    /// Opens at the current text if it names an existing folder, otherwise at the default program
    /// root. Cancelling changes nothing. A picked folder that fails target validation is rejected
    /// with a warning; the box is then reset to an existing installation's path if one is found, or
    /// keeps its previous text.
    /// </summary>
    private void BrowsePath()
    {
        using var dialog = new FolderBrowserDialog
        {
            Description = "选择程序安装目录",
            SelectedPath = Directory.Exists(_pathBox.Text) ? _pathBox.Text : SetupPaths.DefaultProgramRoot,
        };
        if (dialog.ShowDialog(this) != DialogResult.OK)
        {
            return;
        }

        var picked = dialog.SelectedPath;
        if (!ExistingInstallGate.TryValidateTargetPath(picked, out var reason))
        {
            _ = MessageBox.Show(this, reason, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            ExistingInstallGate.Result gate = ExistingInstallGate.Probe();
            if (gate.Kind != ExistingInstallGate.Kind.None && !string.IsNullOrWhiteSpace(gate.Path))
            {
                _pathBox.Text = gate.Path!;
            }

            return;
        }

        _pathBox.Text = picked;
    }

    /// <summary>
    /// Passes the value to the bar unchanged and mirrors it as text, so 45 shows "45%"; no clamping
    /// happens here.
    /// </summary>
    private void SetProgress(int value)
    {
        _bar.Value = value;
        _percent.Text = value + "%";
    }

    /// <summary>
    /// Stage names are shown in the title label, while the separate stage label is kept hidden.
    /// </summary>
    private void SetInstallStage(string title)
    {
        _title.Text = title;
        _stageText.Visible = false;
    }

    /// <summary>
    /// Each control's visibility depends only on the phase, plus _slimBootReady in the done phase,
    /// so calling it again reapplies a consistent state. Entering the progress phase resets
    /// progress to 0 and disables the primary button.
    /// </summary>
    private void ShowPhase(Phase phase)
    {
        _phase = phase;
        var installPath = phase == Phase.Path;
        _pathHost.Visible = installPath;
        _browse.Visible = installPath;
        _desktopShortcut.Visible = installPath;
        _startMenuShortcut.Visible = installPath;
        _stageText.Visible = false;
        _bar.Visible = phase == Phase.Progress;
        _percent.Visible = phase == Phase.Progress;
        _pathText.Visible = phase == Phase.Done;
        _hintText.Visible = phase == Phase.Done && !_slimBootReady;
        _launchCheck.Visible = phase == Phase.Done;
        _retrySlim.Visible = phase == Phase.Done && !_slimBootReady;

        switch (phase)
        {
            case Phase.Path:
                _title.Text = "安装位置";
                _primary.Text = "安装";
                _secondary.Text = "取消";
                _primary.Enabled = true;
                _secondary.Enabled = true;
                break;
            case Phase.Progress:
                SetInstallStage("正在下载程序包");
                _primary.Text = "请稍候";
                _primary.Enabled = false;
                _secondary.Text = "取消";
                _secondary.Enabled = true;
                SetProgress(0);
                break;
            case Phase.Done:
                _title.Text = "安装完成";
                _pathText.Text = "已安装到 " + (_installedDir ?? SetupPaths.DefaultProgramRoot);
                // Launch starts checked only when data preparation succeeded; the user can still
                // change it.
                _launchCheck.Checked = _slimBootReady;
                _primary.Text = "完成";
                _secondary.Text = "关闭";
                _primary.Enabled = true;
                _secondary.Enabled = true;
                break;
        }

        if (phase == Phase.Path)
        {
            _pathHost.CenterChildVertically(_pathBox);
        }
    }

    /// <summary>
    /// In the progress phase the primary button is disabled and no case handles it. In the done
    /// phase the app is launched only if the box is checked and an install directory was recorded,
    /// and the wizard closes either way.
    /// </summary>
    private async Task OnPrimaryAsync()
    {
        switch (_phase)
        {
            case Phase.Path:
                await _installFlow.RunInstallAsync();
                break;
            case Phase.Done:
                if (_launchCheck.Checked && !string.IsNullOrWhiteSpace(_installedDir))
                {
                    SetupWizardInstallFlow.TryLaunch(_installedDir!);
                }
                Close();
                break;
        }
    }

    private void OnSecondary()
    {
        switch (_phase)
        {
            case Phase.Path:
                Close();
                break;
            case Phase.Progress:
                // Cancelling during progress only signals the token; it neither closes the form
                // nor changes the phase.
                _cts?.Cancel();
                break;
            case Phase.Done:
                Close();
                break;
        }
    }

    private enum Phase
    {
        Path,
        Progress,
        Done,
    }

    /// <summary>
    /// These host members give the install flow access to the form's state, each mapping directly
    /// onto one control or field.
    /// </summary>
    IWin32Window ISetupWizardInstallHost.DialogOwner => this;

    string ISetupWizardInstallHost.DialogTitle => Text;

    SetupCli ISetupWizardInstallHost.Cli => _cli;

    string ISetupWizardInstallHost.InstallPathText
    {
        get => _pathBox.Text;
        set => _pathBox.Text = value;
    }

    bool ISetupWizardInstallHost.DesktopShortcut
    {
        get => _desktopShortcut.Checked;
        set => _desktopShortcut.Checked = value;
    }

    bool ISetupWizardInstallHost.StartMenuShortcut
    {
        get => _startMenuShortcut.Checked;
        set => _startMenuShortcut.Checked = value;
    }

    string? ISetupWizardInstallHost.InstalledDir
    {
        get => _installedDir;
        set => _installedDir = value;
    }

    bool ISetupWizardInstallHost.SlimBootReady
    {
        get => _slimBootReady;
        set => _slimBootReady = value;
    }

    int ISetupWizardInstallHost.ProgressBarValue => _bar.Value;

    bool ISetupWizardInstallHost.IsProgressPhase => _phase == Phase.Progress;

    /// <summary>
    /// Disposes any earlier source before replacing it, so only the latest work's token can be
    /// cancelled from the footer.
    /// </summary>
    CancellationTokenSource ISetupWizardInstallHost.BeginWork()
    {
        _cts?.Dispose();
        _cts = new CancellationTokenSource();
        return _cts;
    }

    void ISetupWizardInstallHost.EndWork()
    {
        // Clearing the field after disposal makes a later cancel click a no-op.
        _cts?.Dispose();
        _cts = null;
    }

    void ISetupWizardInstallHost.EnterPathPhase() => ShowPhase(Phase.Path);

    void ISetupWizardInstallHost.EnterProgressPhase(string stageTitle)
    {
        // Entering the progress phase sets a default stage title, which a non-blank stageTitle
        // then replaces.
        ShowPhase(Phase.Progress);
        if (!string.IsNullOrWhiteSpace(stageTitle))
        {
            SetInstallStage(stageTitle);
        }
    }

    void ISetupWizardInstallHost.EnterDonePhase() => ShowPhase(Phase.Done);

    void ISetupWizardInstallHost.SetProgress(int value) => SetProgress(value);

    void ISetupWizardInstallHost.SetInstallStage(string title) => SetInstallStage(title);

    void ISetupWizardInstallHost.CloseWizard() => Close();

    /// <summary>
    /// Only retry and primary are toggled; the secondary button stays enabled so cancel remains
    /// available while work is busy.
    /// </summary>
    void ISetupWizardInstallHost.SetFooterBusy(bool busy)
    {
        _retrySlim.Enabled = !busy;
        _primary.Enabled = !busy;
    }
}
