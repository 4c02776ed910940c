/*
 * Restores stored strings by XOR with a 16-byte key read from an embedded assembly resource. The
 * resource name is itself rebuilt by XOR from a fixed char array. The key is loaded by the
 * singleton's static constructor on the first DecodeString call.
 */
using System.IO;
using System.Reflection;

internal sealed class ResourceDecoder
{
	private delegate string ResourceNameProvider();

	private sealed class ResourceLoader
	{
		private static readonly ResourceNameProvider nameProvider;

		public static readonly ResourceLoader Instance;

		private byte[] keyData;

		static ResourceLoader()
		{
			nameProvider = GetResourceName;
			Instance = new ResourceLoader();
		}

		private ResourceLoader()
		{
			Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(nameProvider());
			if (manifestResourceStream != null)
			{
				keyData = new byte[16];
				manifestResourceStream.Read(keyData, 0, keyData.Length);
			}
		}

		public string Decode(string text, int seed)
		{
			char[] array = text.ToCharArray();
			for (int num = array.Length - 1; num >= 0; num--)
			{
				// Every char gets the same mask, the key byte chosen by the seed's low four bits
				// ORed with the full seed. For example, seed 0x12 uses keyData[2] | 0x12, so the
				// result depends only on the seed and not on the char's position.
				array[num] = (char)(array[num] ^ (keyData[seed & 0xF] | seed));
			}
			return new string(array);
		}
	}

	public static string DecodeString(string text, int seed)
	{
		return ResourceLoader.Instance.Decode(text, seed);
	}

	public static string GetResourceName()
	{
		char[] array = new char[4] { 'Ë', 'É', '÷', 'Ú' };
		for (int num = array.Length - 1; num >= 0; num--)
		{
			array[num] = (char)(array[num] ^ 143);
		}
		return new string(array);
	}
}
