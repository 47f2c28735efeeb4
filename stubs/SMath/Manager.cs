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
	}

	/// <summary>
	/// A plug-in of the host.
	/// </summary>
	public interface IPlugin : IDisposable
	{
		/// <summary>
		/// Gets the menu buttons.
		/// </summary>
		MenuButton[] MenuItems { get; }

		/// <summary>
		/// Gets the name of the plug-in's regions.
		/// </summary>
		string TagName { get; }

		/// <summary>
		/// Gets the required assemblies.
		/// </summary>
		AssemblyInfo[] Dependences { get; }

		/// <summary>
		/// Called when the plug-in has been loaded.
		/// </summary>
		void Initialize();
	}

	/// <summary>
	/// A plug-in that adds a kind of region.
	/// </summary>
	public interface IPluginCustomRegion : IPlugin
	{
		/// <summary>
		/// Makes a new region.
		/// </summary>
		RegionBase CreateNew();

		/// <summary>
		/// Gets the clipboard formats that the plug-in reads.
		/// </summary>
		string[] SupportedClipboardFormats { get; }

		/// <summary>
		/// Gets the kinds of files that can be dropped.
		/// </summary>
		DragAndDropFileType[] DragAndDropFileTypes { get; }

		/// <summary>
		/// Gets the items of a context menu.
		/// </summary>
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
		}

		/// <summary>
		/// Gets the title.
		/// </summary>
		public string Title { get; private set; }

		/// <summary>
		/// Gets the version.
		/// </summary>
		public Version Version { get; private set; }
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

		/// <summary>
		/// Gets the shown text.
		/// </summary>
		public string Text { get; private set; }

		/// <summary>
		/// Gets what pressing the button does.
		/// </summary>
		public ButtonAction Action { get; private set; }

		/// <summary>
		/// Gets or sets the behaviour.
		/// </summary>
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
		/// <summary>
		/// Gets the clipboard's data in the format.
		/// </summary>
		object GetData(string format);

		/// <summary>
		/// Puts data in the clipboard in the format.
		/// </summary>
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
