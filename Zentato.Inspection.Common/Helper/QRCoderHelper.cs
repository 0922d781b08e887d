/*
 * Renders text as a PNG QR code, saves it under the configured folder, and returns the path
 * relative to that folder with forward slashes.
 */
using System;
using System.IO;
using QRCoder;
using Zentato.Inspection.Common.Helper;

namespace Zentato.Core.Common
{
    /// <summary>
    /// 二维码生成：PNG 写入配置的文件夹（QRCode:Folder，其下 QRCode:Path），返回相对路径
    /// </summary>
    public static class QRCoderHelper
    {
        public static string RenderQrCode(string content, string eccLevel, string logoLinsence, int width, int height)
        {
            using var generator = new QRCodeGenerator();
            // eccLevel is parsed case-insensitively as an enum name (e.g. "m"), and an unknown
            // name throws before any file is written.
            using var data = generator.CreateQrCode(content, Enum.Parse<QRCodeGenerator.ECCLevel>(eccLevel, true));
            // Pixels per module are the smaller target side divided by the matrix size, at least
            // 1. For example, 300×250 with a 25-module matrix gives 10, so the PNG size need not
            // equal width × height.
            var pixelsPerModule = Math.Max(1, Math.Min(width, height) / data.ModuleMatrix.Count);
            var png = new PngByteQRCode(data).GetGraphic(pixelsPerModule);

            // The content becomes the file name, with invalid characters and slashes replaced by
            // underscores, so identical content overwrites the same file.
            var fileName = string.Join("_", content.Split(Path.GetInvalidFileNameChars())).Replace('\\', '_').Replace('/', '_');
            var relativePath = Path.Combine(HelperSettings.Get("QRCode:Path") ?? "qrcode", fileName + ".png").Replace('\\', '/');
            var fullPath = Path.Combine(HelperSettings.Get("QRCode:Folder") ?? "wwwroot", relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
            File.WriteAllBytes(fullPath, png);
            return relativePath;
        }
    }
}
