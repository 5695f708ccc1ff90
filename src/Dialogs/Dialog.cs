using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using GalveDex.Core;
using GalveDex.Dialogs.Items;

namespace GalveDex.Dialogs
{
	/// <summary>
	/// One dialog of a dialogs file: a <c>dialog</c> element whose attributes name, l, t, r and b
	/// give its name and its box on the screen (the whole screen when the position is absent), and
	/// whose child elements are its items, in screen coordinates. DialogsGlobals must hold the
	/// screen size and the fonts before a dialog is built.
	/// </summary>
	public class Dialog
	{
		// the dialog's element in its document
		private readonly XmlNode node;
		// undo states: the item list with each item's box and name
		private readonly Stack<ItemState[]> states = new Stack<ItemState[]>();

		private struct ItemState
		{
			public BaseItem Item;
			public CRect Box;
			public string Name;
		}

		/// <summary>
		/// The items, in drawing order.
		/// </summary>
		public List<BaseItem> itemList = new List<BaseItem>();

		/// <summary>
		/// The dialog's box on the screen.
		/// </summary>
		public CRect Box { get; set; }

		/// <summary>
		/// The name of the dialog (attribute name).
		/// </summary>
		public string Name { get; }

		/// <summary>
		/// Translated title drawn instead of the name; null shows the name.
		/// </summary>
		public string Title;

		/// <summary>
		/// Builds the dialog and its items from its element; throws the message of
		/// DialogsGlobals.CreateItemFromXml for an item it cannot read.
		/// </summary>
		public Dialog(XmlNode node)
		{
			this.node = node;
			Name = node.Attributes["name"]?.Value ?? "";
			Box = new CRect(Position("l", 0), Position("t", 0), Position("r", DialogsGlobals.ScreenWidth), Position("b", DialogsGlobals.ScreenHeight));
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.NodeType == XmlNodeType.Element)
					itemList.Add(DialogsGlobals.CreateItemFromXml(this, child, false));
			}
		}

		private int Position(string attribute, int defaultValue)
		{
			XmlAttribute attr = node.Attributes[attribute];
			return attr == null ? defaultValue : Convert.ToInt32(attr.Value);
		}

		/// <summary>
		/// Draws the dialog's background and title; the items are drawn by the caller.
		/// </summary>
		public void Draw(Graphics g)
		{
			g.FillRectangle(Brushes.Black, Box.ToRectangle());
			g.DrawString(Title ?? Name, DialogsGlobals.MidTextFont, Brushes.White, Box.Left, Box.Top);
		}

		/// <summary>
		/// Saves the items, their boxes and names as an undo state.
		/// </summary>
		public void PushState()
		{
			ItemState[] state = new ItemState[itemList.Count];
			for (int i = 0; i < state.Length; i++)
				state[i] = new ItemState { Item = itemList[i], Box = itemList[i].Box, Name = itemList[i].ItemName };
			states.Push(state);
		}

		/// <summary>
		/// Restores the last saved state and drops it.
		/// </summary>
		public void PopState()
		{
			if (states.Count == 0) return;
			itemList.Clear();
			foreach (ItemState s in states.Pop())
			{
				s.Item.Box = s.Box;
				s.Item.ItemName = s.Name;
				itemList.Add(s.Item);
			}
		}

		public bool HasSavedStates => states.Count > 0;

		/// <summary>
		/// Writes the items back into the dialog's element, in list order, in place of its child
		/// elements.
		/// </summary>
		public void UpdateNode()
		{
			foreach (XmlNode child in node.SelectNodes("*"))
				node.RemoveChild(child);
			foreach (BaseItem item in itemList)
				node.AppendChild(item.CreateNode(node.OwnerDocument));
		}
	}
}
