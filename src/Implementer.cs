namespace ClipboardRegion
{
	using System;
	using SMath.Control;
	using SMath.Manager;

	/// <summary>
	/// Implementation of interface IPluginCustomRegion.
	/// </summary>
	public class Implementer : IPluginCustomRegion
	{
		#region IPluginCustomRegion Members
		/// <summary>
		/// Each call returns a new, independent region.
		/// </summary>
		public RegionBase CreateNew()
		{
			return new ClipboardRegion();
		}

		public string[] SupportedClipboardFormats
		{
			// Empty arrays rather than null: no clipboard formats and no context menu items.
			get { return new string[] { }; }
		}

		public DragAndDropFileType[] DragAndDropFileTypes
		{
			get { return dragAndDropFileTypes; }
		}

		public MenuButton[] GetContextMenuItems(MenuContext context)
		{
			return new MenuButton[] { };
		}
		#endregion

		#region IPlugin Members

		/// <summary>
		/// These stay null until Initialize runs; the properties below return them unchanged.
		/// </summary>
		private AssemblyInfo[] dependences;
		private MenuButton[] menuButtons;
		private DragAndDropFileType[] dragAndDropFileTypes;

		/// <summary>
		/// Gets the menu buttons for region insertion and general commands.
		/// </summary>
		public MenuButton[] MenuItems
		{
			get { return this.menuButtons; }
		}

		/// <summary>
		/// Gets the name of the region.
		/// </summary>
		public string TagName
		{
			get { return "clipboard"; }
		}

		/// <summary>
		/// Gets the required assemblies.
		/// </summary>
		public AssemblyInfo[] Dependences
		{
			get { return this.dependences; }
		}

		/// <summary>
		/// This method is a sample for the action of "Add" button in menu.
		/// "Add" button will add a new region to document.
		/// </summary>
		/// <param name="args"></param>
		public void AddRegion(MenuButtonArgs args)
		{
			args.CurrentRegion = new ClipboardRegion();
		}

		/// <summary>
		/// This method is called just the plugin has been loaded.
		/// Initialize language and menu.
		/// </summary>
		public void Initialize()
		{
			// Declares the host assembly this plug-in requires, identified by title, version and
			// GUID.
			this.dependences = new AssemblyInfo[] { new AssemblyInfo("SMath Studio", new Version(0, 96), new Guid("a37cba83-b69c-4c71-9992-55ff666763bd")) };
			this.dragAndDropFileTypes = new DragAndDropFileType[] { };

			MenuButton ClipboardButton = new MenuButton(Translator.GetString("MenuButton"), new ButtonAction(AddRegion));
			// The single menu button inserts a new region through AddRegion.
			ClipboardButton.Behavior = MenuButtonBehavior.Toggle;

			this.menuButtons = new MenuButton[] { ClipboardButton };

		}
		#endregion

		#region IDisposable Members
		public void Dispose()
		{
		}
		#endregion
	}
}
