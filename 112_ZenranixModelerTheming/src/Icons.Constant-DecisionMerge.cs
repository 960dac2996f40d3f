/*
 * Serves icon images as static, read-only properties of the partial Icons class, with one region
 * per icon. Every property here is expression-bodied and returns the Value of a matching lazy_
 * field on each read, so this code never builds or stores an image itself. For each icon, a
 * WithSize method takes an IconSize and returns the property for that size, which lets a caller
 * holding a size setting fetch any icon the same way. No WithSize switch has a case that returns a
 * _Raw property, so those are reached only by name. A size with no case raises
 * NotSupportedException, and the message names the method that rejected it.
 */
using System;
using System.Drawing;

namespace Zenranix.Modeler.Theming
{
    public partial class Icons
    {
		#region Constant
		/// <summary>
		/// The getter has no setter and keeps no state of its own. Each read evaluates
		/// lazy_Constant_OneAndAHalf.Value again, so when and how the image is made is decided by
		/// that field.
		/// </summary>
		public static Image Constant_OneAndAHalf => lazy_Constant_OneAndAHalf.Value;
		    
		public static Image Constant_Double => lazy_Constant_Double.Value;
		/// <summary>
		/// Picks a Constant variant from an IconSize. For example,
		/// ConstantWithSize(IconSize.OneAndAHalf) returns Constant_OneAndAHalf, which in turn reads
		/// lazy_Constant_OneAndAHalf.Value.
		/// </summary>
		public static Image ConstantWithSize(IconSize iconSize)
		{
			// Cases match on the enum value alone, so their order has no effect. A new IconSize
			// member ends up in the default branch below until it gets its own case here.
			switch (iconSize)
			{
				case IconSize.Half:
					return Constant_Half;
				case IconSize.Normal:
					return Constant;
				// NormalUnscaled and Normal are separate cases that return separate properties,
				// Constant_Unscaled and Constant. A caller cannot swap one size for the other and
				// expect the same image property.
				case IconSize.NormalUnscaled:
					return Constant_Unscaled;
				case IconSize.OneAndAHalf:
					return Constant_OneAndAHalf;
				case IconSize.Double:
					return Constant_Double;
				default:
					// Any IconSize without a case lands here, including an integer cast such as
					// (IconSize)99. string.Format prints that value as its number, so the message
					// reads "ConstantWithSize does not support size 99".
					throw new NotSupportedException(string.Format("ConstantWithSize does not support size {0}", iconSize));
			}
		}
		#endregion
		#region ConsumedODataService
				/// <summary>
				/// The raw variant of this icon. None of the cases in ConsumedODataServiceWithSize
				/// return it, so code that needs it must read this property by name.
				/// </summary>
				public static Image ConsumedODataService_Raw => lazy_ConsumedODataService_Raw.Value;
		    		public static Image ConsumedODataService => lazy_ConsumedODataService.Value;
		    		public static Image ConsumedODataService_Unscaled => lazy_ConsumedODataService_Unscaled.Value;
		    
		public static Image ConsumedODataService_Half => lazy_ConsumedODataService_Half.Value;
		    
		public static Image ConsumedODataService_OneAndAHalf => lazy_ConsumedODataService_OneAndAHalf.Value;
		    
		public static Image ConsumedODataService_Double => lazy_ConsumedODataService_Double.Value;
		/// <summary>
		/// For IconSize.Double this returns ConsumedODataService_Double, which reads
		/// lazy_ConsumedODataService_Double.Value. For IconSize.Normal it returns the plain
		/// ConsumedODataService property.
		/// </summary>
		public static Image ConsumedODataServiceWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return ConsumedODataService_Half;
				case IconSize.Normal:
					return ConsumedODataService;
				case IconSize.NormalUnscaled:
					return ConsumedODataService_Unscaled;
				case IconSize.OneAndAHalf:
					return ConsumedODataService_OneAndAHalf;
				case IconSize.Double:
					return ConsumedODataService_Double;
				default:
					// The method name is written into the message text, so the message alone shows
					// which icon's lookup refused the size.
					throw new NotSupportedException(string.Format("ConsumedODataServiceWithSize does not support size {0}", iconSize));
			}
		}
		#endregion
		#region ConsumedWebService
				/// <summary>
				/// In this region the _Raw, plain and _Unscaled getters come first, followed by the
				/// Half, OneAndAHalf and Double ones. Each is its own property reading its own
				/// lazy_ field.
				/// </summary>
				public static Image ConsumedWebService_Raw => lazy_ConsumedWebService_Raw.Value;
		    		public static Image ConsumedWebService => lazy_ConsumedWebService.Value;
		    		public static Image ConsumedWebService_Unscaled => lazy_ConsumedWebService_Unscaled.Value;
		    
		public static Image ConsumedWebService_Half => lazy_ConsumedWebService_Half.Value;
		    
		public static Image ConsumedWebService_OneAndAHalf => lazy_ConsumedWebService_OneAndAHalf.Value;
		    
		public static Image ConsumedWebService_Double => lazy_ConsumedWebService_Double.Value;
		/// <summary>
		/// ConsumedWebServiceWithSize(IconSize.Half) returns ConsumedWebService_Half. Every case
		/// ends in a return, so no case falls through into the next.
		/// </summary>
		public static Image ConsumedWebServiceWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return ConsumedWebService_Half;
				case IconSize.Normal:
					return ConsumedWebService;
				case IconSize.NormalUnscaled:
					return ConsumedWebService_Unscaled;
				case IconSize.OneAndAHalf:
					return ConsumedWebService_OneAndAHalf;
				case IconSize.Double:
					return ConsumedWebService_Double;
				default:
					// An unmatched size throws instead of falling back to the Normal image, so
					// callers get an exception, not a silent substitute.
					throw new NotSupportedException(string.Format("ConsumedWebServiceWithSize does not support size {0}", iconSize));
			}
		}
		#endregion
		#region Critical
				/// <summary>
				/// Read only by name: CriticalWithSize has no case that yields this raw image.
				/// </summary>
				public static Image Critical_Raw => lazy_Critical_Raw.Value;
		    		public static Image Critical => lazy_Critical.Value;
		    		public static Image Critical_Unscaled => lazy_Critical_Unscaled.Value;
		    
		public static Image Critical_Half => lazy_Critical_Half.Value;
		    
		public static Image Critical_OneAndAHalf => lazy_Critical_OneAndAHalf.Value;
		    
		public static Image Critical_Double => lazy_Critical_Double.Value;
		/// <summary>
		/// Handles five named sizes. For IconSize.NormalUnscaled it returns Critical_Unscaled, the
		/// property backed by lazy_Critical_Unscaled.
		/// </summary>
		public static Image CriticalWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Critical_Half;
				case IconSize.Normal:
					return Critical;
				case IconSize.NormalUnscaled:
					return Critical_Unscaled;
				case IconSize.OneAndAHalf:
					return Critical_OneAndAHalf;
				case IconSize.Double:
					return Critical_Double;
				default:
					// Reached for every IconSize value other than Half, Normal, NormalUnscaled,
					// OneAndAHalf and Double.
					throw new NotSupportedException(string.Format("CriticalWithSize does not support size {0}", iconSize));
			}
		}
		#endregion
		#region CriticalOrange
				/// <summary>
				/// A separate icon from Critical, with its own six properties and its own
				/// lazy_CriticalOrange fields. Nothing in the Critical region is reused here.
				/// </summary>
				public static Image CriticalOrange_Raw => lazy_CriticalOrange_Raw.Value;
		    		public static Image CriticalOrange => lazy_CriticalOrange.Value;
		    		public static Image CriticalOrange_Unscaled => lazy_CriticalOrange_Unscaled.Value;
		    
		public static Image CriticalOrange_Half => lazy_CriticalOrange_Half.Value;
		    
		public static Image CriticalOrange_OneAndAHalf => lazy_CriticalOrange_OneAndAHalf.Value;
		    
		public static Image CriticalOrange_Double => lazy_CriticalOrange_Double.Value;
		/// <summary>
		/// The method only dispatches and does no scaling itself.
		/// CriticalOrangeWithSize(IconSize.OneAndAHalf) simply returns whatever
		/// CriticalOrange_OneAndAHalf yields.
		/// </summary>
		public static Image CriticalOrangeWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return CriticalOrange_Half;
				case IconSize.Normal:
					return CriticalOrange;
				case IconSize.NormalUnscaled:
					return CriticalOrange_Unscaled;
				case IconSize.OneAndAHalf:
					return CriticalOrange_OneAndAHalf;
				case IconSize.Double:
					return CriticalOrange_Double;
				default:
					throw new NotSupportedException(string.Format("CriticalOrangeWithSize does not support size {0}", iconSize));
			}
		}
		#endregion
		#region CrossAssociations
				/// <summary>
				/// The raw CrossAssociations image, reached by this name alone.
				/// </summary>
				public static Image CrossAssociations_Raw => lazy_CrossAssociations_Raw.Value;
		    		public static Image CrossAssociations => lazy_CrossAssociations.Value;
		    		public static Image CrossAssociations_Unscaled => lazy_CrossAssociations_Unscaled.Value;
		    
		public static Image CrossAssociations_Half => lazy_CrossAssociations_Half.Value;
		    
		public static Image CrossAssociations_OneAndAHalf => lazy_CrossAssociations_OneAndAHalf.Value;
		    
		public static Image CrossAssociations_Double => lazy_CrossAssociations_Double.Value;
		/// <summary>
		/// Returns the CrossAssociations property matching iconSize; IconSize.Double, for instance,
		/// maps to CrossAssociations_Double.
		/// </summary>
		public static Image CrossAssociationsWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return CrossAssociations_Half;
				case IconSize.Normal:
					return CrossAssociations;
				case IconSize.NormalUnscaled:
					return CrossAssociations_Unscaled;
				case IconSize.OneAndAHalf:
					return CrossAssociations_OneAndAHalf;
				case IconSize.Double:
					return CrossAssociations_Double;
				default:
					throw new NotSupportedException(string.Format("CrossAssociationsWithSize does not support size {0}", iconSize));
			}
		}
		#endregion
		#region Cursor
				/// <summary>
				/// Within Icons, the name Cursor refers to the static property just below, and
				/// Cursor_Raw is its raw companion.
				/// </summary>
				public static Image Cursor_Raw => lazy_Cursor_Raw.Value;
		    		public static Image Cursor => lazy_Cursor.Value;
		    		public static Image Cursor_Unscaled => lazy_Cursor_Unscaled.Value;
		    
		public static Image Cursor_Half => lazy_Cursor_Half.Value;
		    
		public static Image Cursor_OneAndAHalf => lazy_Cursor_OneAndAHalf.Value;
		    
		public static Image Cursor_Double => lazy_Cursor_Double.Value;
		/// <summary>
		/// IconSize.Normal returns the plain Cursor property, while IconSize.NormalUnscaled returns
		/// Cursor_Unscaled.
		/// </summary>
		public static Image CursorWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Cursor_Half;
				case IconSize.Normal:
					return Cursor;
				case IconSize.NormalUnscaled:
					return Cursor_Unscaled;
				case IconSize.OneAndAHalf:
					return Cursor_OneAndAHalf;
				case IconSize.Double:
					return Cursor_Double;
				default:
					throw new NotSupportedException(string.Format("CursorWithSize does not support size {0}", iconSize));
			}
		}
		#endregion
		#region CustomWidget
				/// <summary>
				/// The raw variant of CustomWidget; the switch in CustomWidgetWithSize never
				/// returns it.
				/// </summary>
				public static Image CustomWidget_Raw => lazy_CustomWidget_Raw.Value;
		    		public static Image CustomWidget => lazy_CustomWidget.Value;
		    		public static Image CustomWidget_Unscaled => lazy_CustomWidget_Unscaled.Value;
		    
		public static Image CustomWidget_Half => lazy_CustomWidget_Half.Value;
		    
		public static Image CustomWidget_OneAndAHalf => lazy_CustomWidget_OneAndAHalf.Value;
		    
		public static Image CustomWidget_Double => lazy_CustomWidget_Double.Value;
		/// <summary>
		/// Maps iconSize to a CustomWidget property. An unsupported value throws
		/// NotSupportedException naming CustomWidgetWithSize.
		/// </summary>
		public static Image CustomWidgetWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return CustomWidget_Half;
				case IconSize.Normal:
					return CustomWidget;
				case IconSize.NormalUnscaled:
					return CustomWidget_Unscaled;
				case IconSize.OneAndAHalf:
					return CustomWidget_OneAndAHalf;
				case IconSize.Double:
					return CustomWidget_Double;
				default:
					throw new NotSupportedException(string.Format("CustomWidgetWithSize does not support size {0}", iconSize));
			}
		}
		#endregion
		#region Cut
				/// <summary>
				/// Start of the Cut icon's properties, each reading its own lazy_Cut field on every
				/// access.
				/// </summary>
				public static Image Cut_Raw => lazy_Cut_Raw.Value;
		    		public static Image Cut => lazy_Cut.Value;
		    		public static Image Cut_Unscaled => lazy_Cut_Unscaled.Value;
		    
		public static Image Cut_Half => lazy_Cut_Half.Value;
		    
		public static Image Cut_OneAndAHalf => lazy_Cut_OneAndAHalf.Value;
		    
		public static Image Cut_Double => lazy_Cut_Double.Value;
		/// <summary>
		/// CutWithSize(IconSize.Half) returns Cut_Half. Because every case returns directly, the
		/// cost of the call is one switch plus the property read.
		/// </summary>
		public static Image CutWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Cut_Half;
				case IconSize.Normal:
					return Cut;
				case IconSize.NormalUnscaled:
					return Cut_Unscaled;
				case IconSize.OneAndAHalf:
					return Cut_OneAndAHalf;
				case IconSize.Double:
					return Cut_Double;
				default:
					throw new NotSupportedException(string.Format("CutWithSize does not support size {0}", iconSize));
			}
		}
		#endregion
		#region Database
				/// <summary>
				/// Database, DatabaseCheck, DatabaseQuery, DatabaseStart and DatabaseSync are five
				/// separate icons, each with its own regions and fields.
				/// </summary>
				public static Image Database_Raw => lazy_Database_Raw.Value;
		    		public static Image Database => lazy_Database.Value;
		    		public static Image Database_Unscaled => lazy_Database_Unscaled.Value;
		    
		public static Image Database_Half => lazy_Database_Half.Value;
		    
		public static Image Database_OneAndAHalf => lazy_Database_OneAndAHalf.Value;
		    
		public static Image Database_Double => lazy_Database_Double.Value;
		/// <summary>
		/// Selects among the Database variants. IconSize.OneAndAHalf returns Database_OneAndAHalf.
		/// </summary>
		public static Image DatabaseWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Database_Half;
				case IconSize.Normal:
					return Database;
				case IconSize.NormalUnscaled:
					return Database_Unscaled;
				case IconSize.OneAndAHalf:
					return Database_OneAndAHalf;
				case IconSize.Double:
					return Database_Double;
				default:
					throw new NotSupportedException(string.Format("DatabaseWithSize does not support size {0}", iconSize));
			}
		}
		#endregion
		#region DatabaseCheck
				/// <summary>
				/// Raw image of DatabaseCheck; there is no size case for it.
				/// </summary>
				public static Image DatabaseCheck_Raw => lazy_DatabaseCheck_Raw.Value;
		    		public static Image DatabaseCheck => lazy_DatabaseCheck.Value;
		    		public static Image DatabaseCheck_Unscaled => lazy_DatabaseCheck_Unscaled.Value;
		    
		public static Image DatabaseCheck_Half => lazy_DatabaseCheck_Half.Value;
		    
		public static Image DatabaseCheck_OneAndAHalf => lazy_DatabaseCheck_OneAndAHalf.Value;
		    
		public static Image DatabaseCheck_Double => lazy_DatabaseCheck_Double.Value;
		/// <summary>
		/// For IconSize.Double this yields DatabaseCheck_Double, backed by
		/// lazy_DatabaseCheck_Double.
		/// </summary>
		public static Image DatabaseCheckWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return DatabaseCheck_Half;
				case IconSize.Normal:
					return DatabaseCheck;
				case IconSize.NormalUnscaled:
					return DatabaseCheck_Unscaled;
				case IconSize.OneAndAHalf:
					return DatabaseCheck_OneAndAHalf;
				case IconSize.Double:
					return DatabaseCheck_Double;
				default:
					throw new NotSupportedException(string.Format("DatabaseCheckWithSize does not support size {0}", iconSize));
			}
		}
		#endregion
		#region DatabaseQuery
				/// <summary>
				/// Raw DatabaseQuery image, read by name only.
				/// </summary>
				public static Image DatabaseQuery_Raw => lazy_DatabaseQuery_Raw.Value;
		    		public static Image DatabaseQuery => lazy_DatabaseQuery.Value;
		    		public static Image DatabaseQuery_Unscaled => lazy_DatabaseQuery_Unscaled.Value;
		    
		public static Image DatabaseQuery_Half => lazy_DatabaseQuery_Half.Value;
		    
		public static Image DatabaseQuery_OneAndAHalf => lazy_DatabaseQuery_OneAndAHalf.Value;
		    
		public static Image DatabaseQuery_Double => lazy_DatabaseQuery_Double.Value;
		/// <summary>
		/// Each IconSize case returns its matching DatabaseQuery property; any other value throws.
		/// </summary>
		public static Image DatabaseQueryWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return DatabaseQuery_Half;
				case IconSize.Normal:
					return DatabaseQuery;
				case IconSize.NormalUnscaled:
					return DatabaseQuery_Unscaled;
				case IconSize.OneAndAHalf:
					return DatabaseQuery_OneAndAHalf;
				case IconSize.Double:
					return DatabaseQuery_Double;
				default:
					throw new NotSupportedException(string.Format("DatabaseQueryWithSize does not support size {0}", iconSize));
			}
		}
		#endregion
		#region DatabaseStart
				/// <summary>
				/// Raw DatabaseStart image; DatabaseStartWithSize does not return it.
				/// </summary>
				public static Image DatabaseStart_Raw => lazy_DatabaseStart_Raw.Value;
		    		public static Image DatabaseStart => lazy_DatabaseStart.Value;
		    		public static Image DatabaseStart_Unscaled => lazy_DatabaseStart_Unscaled.Value;
		    
		public static Image DatabaseStart_Half => lazy_DatabaseStart_Half.Value;
		    
		public static Image DatabaseStart_OneAndAHalf => lazy_DatabaseStart_OneAndAHalf.Value;
		    
		public static Image DatabaseStart_Double => lazy_DatabaseStart_Double.Value;
		/// <summary>
		/// IconSize.NormalUnscaled yields DatabaseStart_Unscaled, not DatabaseStart.
		/// </summary>
		public static Image DatabaseStartWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return DatabaseStart_Half;
				case IconSize.Normal:
					return DatabaseStart;
				case IconSize.NormalUnscaled:
					return DatabaseStart_Unscaled;
				case IconSize.OneAndAHalf:
					return DatabaseStart_OneAndAHalf;
				case IconSize.Double:
					return DatabaseStart_Double;
				default:
					throw new NotSupportedException(string.Format("DatabaseStartWithSize does not support size {0}", iconSize));
			}
		}
		#endregion
		#region DatabaseSync
				/// <summary>
				/// Raw DatabaseSync image, reached only through this property.
				/// </summary>
				public static Image DatabaseSync_Raw => lazy_DatabaseSync_Raw.Value;
		    		public static Image DatabaseSync => lazy_DatabaseSync.Value;
		    		public static Image DatabaseSync_Unscaled => lazy_DatabaseSync_Unscaled.Value;
		    
		public static Image DatabaseSync_Half => lazy_DatabaseSync_Half.Value;
		    
		public static Image DatabaseSync_OneAndAHalf => lazy_DatabaseSync_OneAndAHalf.Value;
		    
		public static Image DatabaseSync_Double => lazy_DatabaseSync_Double.Value;
		/// <summary>
		/// DatabaseSyncWithSize(IconSize.Half) returns DatabaseSync_Half.
		/// </summary>
		public static Image DatabaseSyncWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return DatabaseSync_Half;
				case IconSize.Normal:
					return DatabaseSync;
				case IconSize.NormalUnscaled:
					return DatabaseSync_Unscaled;
				case IconSize.OneAndAHalf:
					return DatabaseSync_OneAndAHalf;
				case IconSize.Double:
					return DatabaseSync_Double;
				default:
					throw new NotSupportedException(string.Format("DatabaseSyncWithSize does not support size {0}", iconSize));
			}
		}
		#endregion
		#region DataGrid
				/// <summary>
				/// Raw DataGrid image, with no IconSize case pointing to it.
				/// </summary>
				public static Image DataGrid_Raw => lazy_DataGrid_Raw.Value;
		    		public static Image DataGrid => lazy_DataGrid.Value;
		    		public static Image DataGrid_Unscaled => lazy_DataGrid_Unscaled.Value;
		    
		public static Image DataGrid_Half => lazy_DataGrid_Half.Value;
		    
		public static Image DataGrid_OneAndAHalf => lazy_DataGrid_OneAndAHalf.Value;
		    
		public static Image DataGrid_Double => lazy_DataGrid_Double.Value;
		/// <summary>
		/// Picks the DataGrid property for iconSize. The message from the default branch names
		/// DataGridWithSize.
		/// </summary>
		public static Image DataGridWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return DataGrid_Half;
				case IconSize.Normal:
					return DataGrid;
				case IconSize.NormalUnscaled:
					return DataGrid_Unscaled;
				case IconSize.OneAndAHalf:
					return DataGrid_OneAndAHalf;
				case IconSize.Double:
					return DataGrid_Double;
				default:
					throw new NotSupportedException(string.Format("DataGridWithSize does not support size {0}", iconSize));
			}
		}
		#endregion
		#region DataView
				/// <summary>
				/// Raw DataView image. DataViewListen, DataViewListenTarget and DataViewNoListen
				/// each have their own regions.
				/// </summary>
				public static Image DataView_Raw => lazy_DataView_Raw.Value;
		    		public static Image DataView => lazy_DataView.Value;
		    		public static Image DataView_Unscaled => lazy_DataView_Unscaled.Value;
		    
		public static Image DataView_Half => lazy_DataView_Half.Value;
		    
		public static Image DataView_OneAndAHalf => lazy_DataView_OneAndAHalf.Value;
		    
		public static Image DataView_Double => lazy_DataView_Double.Value;
		/// <summary>
		/// IconSize.Normal returns DataView; IconSize.Double returns DataView_Double.
		/// </summary>
		public static Image DataViewWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return DataView_Half;
				case IconSize.Normal:
					return DataView;
				case IconSize.NormalUnscaled:
					return DataView_Unscaled;
				case IconSize.OneAndAHalf:
					return DataView_OneAndAHalf;
				case IconSize.Double:
					return DataView_Double;
				default:
					throw new NotSupportedException(string.Format("DataViewWithSize does not support size {0}", iconSize));
			}
		}
		#endregion
		#region DataViewListen
				/// <summary>
				/// Raw DataViewListen image, read by name.
				/// </summary>
				public static Image DataViewListen_Raw => lazy_DataViewListen_Raw.Value;
		    		public static Image DataViewListen => lazy_DataViewListen.Value;
		    		public static Image DataViewListen_Unscaled => lazy_DataViewListen_Unscaled.Value;
		    
		public static Image DataViewListen_Half => lazy_DataViewListen_Half.Value;
		    
		public static Image DataViewListen_OneAndAHalf => lazy_DataViewListen_OneAndAHalf.Value;
		    
		public static Image DataViewListen_Double => lazy_DataViewListen_Double.Value;
		/// <summary>
		/// Dispatches iconSize to a DataViewListen property and throws for any value without a
		/// case.
		/// </summary>
		public static Image DataViewListenWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return DataViewListen_Half;
				case IconSize.Normal:
					return DataViewListen;
				case IconSize.NormalUnscaled:
					return DataViewListen_Unscaled;
				case IconSize.OneAndAHalf:
					return DataViewListen_OneAndAHalf;
				case IconSize.Double:
					return DataViewListen_Double;
				default:
					throw new NotSupportedException(string.Format("DataViewListenWithSize does not support size {0}", iconSize));
			}
		}
		#endregion
		#region DataViewListenTarget
				/// <summary>
				/// Raw DataViewListenTarget image; no case returns it.
				/// </summary>
				public static Image DataViewListenTarget_Raw => lazy_DataViewListenTarget_Raw.Value;
		    		public static Image DataViewListenTarget => lazy_DataViewListenTarget.Value;
		    		public static Image DataViewListenTarget_Unscaled => lazy_DataViewListenTarget_Unscaled.Value;
		    
		public static Image DataViewListenTarget_Half => lazy_DataViewListenTarget_Half.Value;
		    
		public static Image DataViewListenTarget_OneAndAHalf => lazy_DataViewListenTarget_OneAndAHalf.Value;
		    
		public static Image DataViewListenTarget_Double => lazy_DataViewListenTarget_Double.Value;
		/// <summary>
		/// DataViewListenTargetWithSize(IconSize.OneAndAHalf) returns
		/// DataViewListenTarget_OneAndAHalf.
		/// </summary>
		public static Image DataViewListenTargetWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return DataViewListenTarget_Half;
				case IconSize.Normal:
					return DataViewListenTarget;
				case IconSize.NormalUnscaled:
					return DataViewListenTarget_Unscaled;
				case IconSize.OneAndAHalf:
					return DataViewListenTarget_OneAndAHalf;
				case IconSize.Double:
					return DataViewListenTarget_Double;
				default:
					throw new NotSupportedException(string.Format("DataViewListenTargetWithSize does not support size {0}", iconSize));
			}
		}
		#endregion
		#region DataViewNoListen
				/// <summary>
				/// Raw DataViewNoListen image, read by name only.
				/// </summary>
				public static Image DataViewNoListen_Raw => lazy_DataViewNoListen_Raw.Value;
		    		public static Image DataViewNoListen => lazy_DataViewNoListen.Value;
		    		public static Image DataViewNoListen_Unscaled => lazy_DataViewNoListen_Unscaled.Value;
		    
		public static Image DataViewNoListen_Half => lazy_DataViewNoListen_Half.Value;
		    
		public static Image DataViewNoListen_OneAndAHalf => lazy_DataViewNoListen_OneAndAHalf.Value;
		    
		public static Image DataViewNoListen_Double => lazy_DataViewNoListen_Double.Value;
		/// <summary>
		/// IconSize.Half maps to DataViewNoListen_Half; an unlisted value throws
		/// NotSupportedException.
		/// </summary>
		public static Image DataViewNoListenWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return DataViewNoListen_Half;
				case IconSize.Normal:
					return DataViewNoListen;
				case IconSize.NormalUnscaled:
					return DataViewNoListen_Unscaled;
				case IconSize.OneAndAHalf:
					return DataViewNoListen_OneAndAHalf;
				case IconSize.Double:
					return DataViewNoListen_Double;
				default:
					throw new NotSupportedException(string.Format("DataViewNoListenWithSize does not support size {0}", iconSize));
			}
		}
		#endregion
		#region DatePicker
				/// <summary>
				/// Raw DatePicker image; DatePickerWithSize has no case for it.
				/// </summary>
				public static Image DatePicker_Raw => lazy_DatePicker_Raw.Value;
		    		public static Image DatePicker => lazy_DatePicker.Value;
		    		public static Image DatePicker_Unscaled => lazy_DatePicker_Unscaled.Value;
		    
		public static Image DatePicker_Half => lazy_DatePicker_Half.Value;
		    
		public static Image DatePicker_OneAndAHalf => lazy_DatePicker_OneAndAHalf.Value;
		    
		public static Image DatePicker_Double => lazy_DatePicker_Double.Value;
		/// <summary>
		/// Returns the DatePicker variant for iconSize, for example DatePicker_Unscaled for
		/// IconSize.NormalUnscaled.
		/// </summary>
		public static Image DatePickerWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return DatePicker_Half;
				case IconSize.Normal:
					return DatePicker;
				case IconSize.NormalUnscaled:
					return DatePicker_Unscaled;
				case IconSize.OneAndAHalf:
					return DatePicker_OneAndAHalf;
				case IconSize.Double:
					return DatePicker_Double;
				default:
					throw new NotSupportedException(string.Format("DatePickerWithSize does not support size {0}", iconSize));
			}
		}
		#endregion
		#region DebuggerAttribute
				/// <summary>
				/// Raw DebuggerAttribute image, reached by this name alone.
				/// </summary>
				public static Image DebuggerAttribute_Raw => lazy_DebuggerAttribute_Raw.Value;
		    		public static Image DebuggerAttribute => lazy_DebuggerAttribute.Value;
		    		public static Image DebuggerAttribute_Unscaled => lazy_DebuggerAttribute_Unscaled.Value;
		    
		public static Image DebuggerAttribute_Half => lazy_DebuggerAttribute_Half.Value;
		    
		public static Image DebuggerAttribute_OneAndAHalf => lazy_DebuggerAttribute_OneAndAHalf.Value;
		    
		public static Image DebuggerAttribute_Double => lazy_DebuggerAttribute_Double.Value;
		/// <summary>
		/// IconSize.Double returns DebuggerAttribute_Double, which reads
		/// lazy_DebuggerAttribute_Double.Value.
		/// </summary>
		public static Image DebuggerAttributeWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return DebuggerAttribute_Half;
				case IconSize.Normal:
					return DebuggerAttribute;
				case IconSize.NormalUnscaled:
					return DebuggerAttribute_Unscaled;
				case IconSize.OneAndAHalf:
					return DebuggerAttribute_OneAndAHalf;
				case IconSize.Double:
					return DebuggerAttribute_Double;
				default:
					throw new NotSupportedException(string.Format("DebuggerAttributeWithSize does not support size {0}", iconSize));
			}
		}
		#endregion
		#region DebuggerContinue
				/// <summary>
				/// Raw DebuggerContinue image; no size case returns it.
				/// </summary>
				public static Image DebuggerContinue_Raw => lazy_DebuggerContinue_Raw.Value;
		    		public static Image DebuggerContinue => lazy_DebuggerContinue.Value;
		    		public static Image DebuggerContinue_Unscaled => lazy_DebuggerContinue_Unscaled.Value;
		    
		public static Image DebuggerContinue_Half => lazy_DebuggerContinue_Half.Value;
		    
		public static Image DebuggerContinue_OneAndAHalf => lazy_DebuggerContinue_OneAndAHalf.Value;
		    
		public static Image DebuggerContinue_Double => lazy_DebuggerContinue_Double.Value;
		/// <summary>
		/// Picks a DebuggerContinue property for iconSize. The exception message names
		/// DebuggerContinueWithSize.
		/// </summary>
		public static Image DebuggerContinueWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return DebuggerContinue_Half;
				case IconSize.Normal:
					return DebuggerContinue;
				case IconSize.NormalUnscaled:
					return DebuggerContinue_Unscaled;
				case IconSize.OneAndAHalf:
					return DebuggerContinue_OneAndAHalf;
				case IconSize.Double:
					return DebuggerContinue_Double;
				default:
					throw new NotSupportedException(string.Format("DebuggerContinueWithSize does not support size {0}", iconSize));
			}
		}
		#endregion
		#region Decision
				/// <summary>
				/// Raw Decision image. DecisionMerge is a separate icon with its own
				/// lazy_DecisionMerge fields.
				/// </summary>
				public static Image Decision_Raw => lazy_Decision_Raw.Value;
		    		public static Image Decision => lazy_Decision.Value;
		    		public static Image Decision_Unscaled => lazy_Decision_Unscaled.Value;
		    
		public static Image Decision_Half => lazy_Decision_Half.Value;
		    
		public static Image Decision_OneAndAHalf => lazy_Decision_OneAndAHalf.Value;
		    
		public static Image Decision_Double => lazy_Decision_Double.Value;
		/// <summary>
		/// DecisionWithSize(IconSize.Normal) returns Decision, and IconSize.Half returns
		/// Decision_Half.
		/// </summary>
		public static Image DecisionWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Decision_Half;
				case IconSize.Normal:
					return Decision;
				case IconSize.NormalUnscaled:
					return Decision_Unscaled;
				case IconSize.OneAndAHalf:
					return Decision_OneAndAHalf;
				case IconSize.Double:
					return Decision_Double;
				default:
					// Any value outside the five cases ends here; (IconSize)99, for example, gives
					// "DecisionWithSize does not support size 99".
					throw new NotSupportedException(string.Format("DecisionWithSize does not support size {0}", iconSize));
			}
		}
		#endregion
		#region DecisionMerge
				/// <summary>
				/// Raw DecisionMerge image, read only by name like the other _Raw getters.
				/// </summary>
				public static Image DecisionMerge_Raw => lazy_DecisionMerge_Raw.Value;
		    		/// <summary>
		    		/// The plain DecisionMerge image, read from lazy_DecisionMerge.Value.
		    		/// </summary>
		    		public static Image DecisionMerge => lazy_DecisionMerge.Value;
		    		/// <summary>
		    		/// A separate property from DecisionMerge, backed by its own
		    		/// lazy_DecisionMerge_Unscaled field.
		    		/// </summary>
		    		public static Image DecisionMerge_Unscaled => lazy_DecisionMerge_Unscaled.Value;
		    
		/// <summary>
		/// The half variant, read from lazy_DecisionMerge_Half.Value on each access.
		/// </summary>
		public static Image DecisionMerge_Half => lazy_DecisionMerge_Half.Value;
		    
		/// <summary>
		/// The OneAndAHalf variant of DecisionMerge. Like its siblings it has no setter and stores
		/// nothing, relying on lazy_DecisionMerge_OneAndAHalf for the image.
		/// </summary>
		public static Image DecisionMerge_OneAndAHalf => lazy_DecisionMerge_OneAndAHalf.Value;
		    #endregion
    }
}
