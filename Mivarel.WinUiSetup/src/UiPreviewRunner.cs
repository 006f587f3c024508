using System.Drawing;
using System.Drawing.Imaging;

namespace Mivarel.WinUiSetup;

/// <summary>
/// --ui-preview：非交互截图，只渲染一页向导后退出。页面取自文件名结尾（…done_pending / …progress / …done .png），
/// 其余为路径页（并记布局日志）。用屏幕拷贝取图（Mono 下 DrawToBitmap 得到空白图）。
/// </summary>
internal static class UiPreviewRunner
{
    private static readonly string[] Phases = { "done_pending", "progress", "done", "path" };

    public static int Run(string path)
    {
        try
        {
            var full = Path.GetFullPath(path);
            var stem = Path.GetFileNameWithoutExtension(full);
            var phase = Phases.FirstOrDefault(p => stem.EndsWith(p, StringComparison.OrdinalIgnoreCase));
            using var form = new UI.SetupWizardForm();
            form.Show();
            form.ApplyPreviewState(phase!);
            // Let the window system map and paint the form before the screen is copied.
            for (var i = 0; i < 20; i++)
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(25);
            }

            var bounds = form.RectangleToScreen(form.ClientRectangle);
            using var bitmap = new Bitmap(bounds.Width, bounds.Height);
            using (var g = Graphics.FromImage(bitmap))
            {
                g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
            }

            var dir = Path.GetDirectoryName(full);
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            bitmap.Save(full, ImageFormat.Png);
            SetupLog.Info($"ui-preview 已保存：phase={phase ?? "path"} path={full}");
            form.Close();
            return 0;
        }
        catch (Exception ex)
        {
            SetupLog.Error("ui-preview 失败", ex);
            Console.Error.WriteLine("ui-preview 失败：" + ex.Message);
            return 1;
        }
    }
}
