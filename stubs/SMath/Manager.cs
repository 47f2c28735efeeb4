// Stand-in for SMath Studio's library SMath.Manager (not served by any registry): the plug-in interfaces,
// menu buttons, global settings and the host's clipboard manager, as ../shared/STANDIN.md describes.
namespace SMath.Manager
{
	using System;
	using System.Windows.Forms;
	using SMath.Control;

	/// <summary>
	/// Global settings of the host.
	/// </summary>
	public static class GlobalParams
	{
		/// <summary>
		/// Separator of function arguments.
		/// </summary>
		public static char ArgumentsSeparator = ',';

		/// <summary>
		/// Three-letter name of the current language.
		/// </summary>
		public static string CurLang3Letter = "ENG";
	}

	/// <summary>
	/// A plug-in of the host.
	/// </summary>
	public interface IPlugin : IDisposable
	{
		MenuButton[] MenuItems { get; }

		string TagName { get; }

		AssemblyInfo[] Dependences { get; }

		void Initialize();
	}

	/// <summary>
	/// A plug-in that adds a kind of region.
	/// </summary>
	public interface IPluginCustomRegion : IPlugin
	{
		RegionBase CreateNew();

		string[] SupportedClipboardFormats { get; }

		DragAndDropFileType[] DragAndDropFileTypes { get; }

		MenuButton[] GetContextMenuItems(MenuContext context);
	}

	/// <summary>
	/// An assembly that a plug-in requires.
	/// </summary>
	public class AssemblyInfo
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AssemblyInfo"/> class.
		/// </summary>
		public AssemblyInfo(string title, Version version, Guid guid)
		{
			this.Title = title;
			this.Version = version;
			this.Guid = guid;
		}

		public string Title { get; private set; }

		public Version Version { get; private set; }

		public Guid Guid { get; private set; }
	}

	/// <summary>
	/// Action of a menu button.
	/// </summary>
	public delegate void ButtonAction(MenuButtonArgs args);

	/// <summary>
	/// Behaviour of a menu button.
	/// </summary>
	public enum MenuButtonBehavior
	{
		Normal,
		Toggle
	}

	/// <summary>
	/// A button of the host's menu.
	/// </summary>
	public class MenuButton
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MenuButton"/> class.
		/// </summary>
		/// <param name="text">Shown text.</param>
		/// <param name="action">What pressing it does.</param>
		public MenuButton(string text, ButtonAction action)
		{
			this.Text = text;
			this.Action = action;
		}

		public string Text { get; private set; }

		public ButtonAction Action { get; private set; }

		public MenuButtonBehavior Behavior { get; set; }
	}

	/// <summary>
	/// Arguments of a menu button's action.
	/// </summary>
	public class MenuButtonArgs
	{
		/// <summary>
		/// Gets or sets the region that the action inserts.
		/// </summary>
		public RegionBase CurrentRegion { get; set; }
	}

	/// <summary>
	/// Where a context menu is opened.
	/// </summary>
	public class MenuContext
	{
	}

	/// <summary>
	/// A kind of file that can be dropped on a worksheet.
	/// </summary>
	public class DragAndDropFileType
	{
	}

	/// <summary>
	/// State of the reading or writing of a worksheet.
	/// </summary>
	public class FileParsingContext
	{
	}

	/// <summary>
	/// The host's clipboard.
	/// </summary>
	public interface IClipboardManager
	{
		object GetData(string format);

		void SetData(object data, string format);
	}

	/// <summary>
	/// The host's clipboard manager, on the system clipboard.
	/// </summary>
	public class ClipboardManager : IClipboardManager
	{
		/// <summary>
		/// Gets the clipboard's data in the <paramref name="format"/>.
		/// </summary>
		public object GetData(string format)
		{
			return Clipboard.GetData(format);
		}

		/// <summary>
		/// Puts the <paramref name="data"/> in the clipboard in the <paramref name="format"/>.
		/// </summary>
		public void SetData(object data, string format)
		{
			Clipboard.SetData(format, data);
		}
	}
}
