#pragma warning disable 1591

namespace QUABETO.Beneficiary.Droid
{
	public partial class Resource
	{
		public partial class Layout
		{
			// aapt resource value: 0x7f030000
			public const int Tabbar = 2130903040;

			// aapt resource value: 0x7f030001
			public const int Toolbar = 2130903041;

			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Layout()
			{
			}
		}

		public partial class Raw
		{
			// aapt resource value: 0x7f060000
			public const int Sample_DB = 2131099648;

			static Raw()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Raw()
			{
			}
		}

		public partial class Style
		{
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Style()
			{
			}
		}

		public partial class Xml
		{
			// aapt resource value: 0x7f080000
			public const int file_paths = 2131230720;

			static Xml()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Xml()
			{
			}
		}
	}
}

#pragma warning restore 1591
