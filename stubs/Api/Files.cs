// Replaces the maker's web service: the pictures (article, category, promotion) and the technical
// and safety sheets (PDF) that it serves, made here from the item they belong to.
using System.Security.Cryptography;
using System.Text;

namespace Api;

static class Files
{
	/// <summary>A square 24-bit BMP in a colour drawn from the identifier, with a lighter frame.</summary>
	public static byte[] Bmp(string identifier, int size)
	{
		var colour = MD5.HashData(Encoding.UTF8.GetBytes(identifier ?? ""));
		int row = (size * 3 + 3) & ~3, length = 54 + row * size;
		var stream = new MemoryStream(length);
		var w = new BinaryWriter(stream);
		w.Write("BM"u8);
		w.Write(length); w.Write(0); w.Write(54);
		w.Write(40); w.Write(size); w.Write(size); w.Write((short)1); w.Write((short)24);
		w.Write(0); w.Write(row * size); w.Write(2835); w.Write(2835); w.Write(0); w.Write(0);
		for (var y = 0; y < size; y++)
		{
			for (var x = 0; x < size; x++)
			{
				var frame = x < size / 8 || y < size / 8 || x >= size - size / 8 || y >= size - size / 8;
				for (var i = 2; i >= 0; i--)
					w.Write(frame ? (byte)(colour[i] / 2 + 128) : colour[i]);
			}
			w.Write(new byte[row - size * 3]);
		}
		return stream.ToArray();
	}

	/// <summary>A one-page PDF with a title and a line of text.</summary>
	public static byte[] Pdf(string title, string text)
	{
		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
		var content = $"BT /F1 18 Tf 50 780 Td ({Escape(title)}) Tj /F1 11 Tf 0 -30 Td ({Escape(text)}) Tj ET";
		var objects = new[]
		{
			"<< /Type /Catalog /Pages 2 0 R >>",
			"<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
			"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
			$"<< /Length {Encoding.Latin1.GetByteCount(content)} >>\nstream\n{content}\nendstream",
			"<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"
		};
		var pdf = new StringBuilder("%PDF-1.4\n");
		var offsets = new List<int>();
		for (var i = 0; i < objects.Length; i++)
		{
			offsets.Add(Encoding.Latin1.GetByteCount(pdf.ToString()));
			pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
		}
		var xref = Encoding.Latin1.GetByteCount(pdf.ToString());
		pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
		foreach (var offset in offsets)
			pdf.Append($"{offset:D10} 00000 n \n");
		pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
		return Encoding.Latin1.GetBytes(pdf.ToString());
	}
}
