using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GalveDex.Core.CustomGrid
{
	/// <summary>
	/// Site of a property grid, so that type converters and editors find an IUIService through
	/// LXServiceProvider.
	/// </summary>
	internal class GridSite : ISite
	{
		private readonly IServiceProvider provider;

		internal GridSite(PropertyGrid grid)
		{
			provider = new LXServiceProvider(grid);
		}

		public IComponent Component { get { return null; } }
		public IContainer Container { get { return null; } }
		public bool DesignMode { get { return false; } }
		public string Name { get; set; }

		public object GetService(Type serviceType)
		{
			return provider.GetService(serviceType);
		}
	}
}
