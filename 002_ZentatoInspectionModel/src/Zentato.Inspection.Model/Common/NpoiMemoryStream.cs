/*
 * A MemoryStream whose Close does nothing until AllowClose is set, so its buffer stays readable
 * after a writer closes it.
 */
using System.IO;

namespace Zentato.Inspection.Model.Common
{
	/// <summary>
	/// 用于NPOI同Web资源流传输的自定义MemoryStream
	/// </summary>
	public class NpoiMemoryStream : MemoryStream
	{
		public NpoiMemoryStream()
		{
		}

		/// <summary>
		/// 是否允许关闭流
		/// </summary>
		public bool AllowClose { get; set; }

		public override void Close()
		{
			// Stream.Dispose calls Close, so disposing is skipped too.
			if (AllowClose)
				base.Close();
		}
	}
}
