using System;
using System.Windows;
#if DEBUG
#endif
using System.Drawing;
namespace Zenranix.Modeler.Theming {
    	public partial class Icons {

		public static System.Drawing.Image PhoneOffline_Raw => lazy_PhoneOffline_Raw.Value;

		public static System.Drawing.Image PhoneOffline => lazy_PhoneOffline.Value;

		public static System.Drawing.Image PhoneOffline_Unscaled => lazy_PhoneOffline_Unscaled.Value;

		public static System.Drawing.Image PhoneOffline_Half => lazy_PhoneOffline_Half.Value;

		public static System.Drawing.Image PhoneOffline_OneAndAHalf => lazy_PhoneOffline_OneAndAHalf.Value;

		public static System.Drawing.Image PhoneOffline_Double => lazy_PhoneOffline_Double.Value;

		public static System.Drawing.Image PhoneOfflineWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:
					return PhoneOffline_Half;

				case IconSize.Normal:
					return PhoneOffline;

				case IconSize.NormalUnscaled:
					return PhoneOffline_Unscaled;

				case IconSize.OneAndAHalf:
					return PhoneOffline_OneAndAHalf;

				case IconSize.Double:
					return PhoneOffline_Double;

				default:
					throw new NotSupportedException(string.Format("PhoneOfflineWithSize does not support size {0}", iconSize));
			}
		}

		public static System.Drawing.Image PhoneReady_Raw => lazy_PhoneReady_Raw.Value;

		public static System.Drawing.Image PhoneReady => lazy_PhoneReady.Value;

		public static System.Drawing.Image PhoneReady_Unscaled => lazy_PhoneReady_Unscaled.Value;

		public static System.Drawing.Image PhoneReady_Half => lazy_PhoneReady_Half.Value;

		public static System.Drawing.Image PhoneReady_OneAndAHalf => lazy_PhoneReady_OneAndAHalf.Value;

		public static System.Drawing.Image PhoneReady_Double => lazy_PhoneReady_Double.Value;

		public static System.Drawing.Image PhoneReadyWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:
					return PhoneReady_Half;

				case IconSize.Normal:
					return PhoneReady;

				case IconSize.NormalUnscaled:
					return PhoneReady_Unscaled;

				case IconSize.OneAndAHalf:
					return PhoneReady_OneAndAHalf;

				case IconSize.Double:
					return PhoneReady_Double;

				default:
					throw new NotSupportedException(string.Format("PhoneReadyWithSize does not support size {0}", iconSize));
			}
		}

		public static System.Drawing.Image PhoneWhite_Raw => lazy_PhoneWhite_Raw.Value;

		public static System.Drawing.Image PhoneWhite => lazy_PhoneWhite.Value;

		public static System.Drawing.Image PhoneWhite_Unscaled => lazy_PhoneWhite_Unscaled.Value;

		public static System.Drawing.Image PhoneWhite_Half => lazy_PhoneWhite_Half.Value;

		public static System.Drawing.Image PhoneWhite_OneAndAHalf => lazy_PhoneWhite_OneAndAHalf.Value;

		public static System.Drawing.Image PhoneWhite_Double => lazy_PhoneWhite_Double.Value;

		public static System.Drawing.Image PhoneWhiteWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:
					return PhoneWhite_Half;

				case IconSize.Normal:
					return PhoneWhite;

				case IconSize.NormalUnscaled:
					return PhoneWhite_Unscaled;

				case IconSize.OneAndAHalf:
					return PhoneWhite_OneAndAHalf;

				case IconSize.Double:
					return PhoneWhite_Double;

				default:
					throw new NotSupportedException(string.Format("PhoneWhiteWithSize does not support size {0}", iconSize));
			}
		}

		public static System.Drawing.Image PlaceholderWidget_Raw => lazy_PlaceholderWidget_Raw.Value;

		public static System.Drawing.Image PlaceholderWidget => lazy_PlaceholderWidget.Value;

		public static System.Drawing.Image PlaceholderWidget_Unscaled => lazy_PlaceholderWidget_Unscaled.Value;

		public static System.Drawing.Image PlaceholderWidget_Half => lazy_PlaceholderWidget_Half.Value;

		public static System.Drawing.Image PlaceholderWidget_OneAndAHalf => lazy_PlaceholderWidget_OneAndAHalf.Value;

		public static System.Drawing.Image PlaceholderWidget_Double => lazy_PlaceholderWidget_Double.Value;

		public static System.Drawing.Image PlaceholderWidgetWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:
					return PlaceholderWidget_Half;

				case IconSize.Normal:
					return PlaceholderWidget;

				case IconSize.NormalUnscaled:
					return PlaceholderWidget_Unscaled;

				case IconSize.OneAndAHalf:
					return PlaceholderWidget_OneAndAHalf;

				case IconSize.Double:
					return PlaceholderWidget_Double;

				default:
					throw new NotSupportedException(string.Format("PlaceholderWidgetWithSize does not support size {0}", iconSize));
			}
		}

		public static System.Drawing.Image Project_Raw => lazy_Project_Raw.Value;

		public static System.Drawing.Image Project => lazy_Project.Value;

		public static System.Drawing.Image Project_Unscaled => lazy_Project_Unscaled.Value;

		public static System.Drawing.Image Project_Half => lazy_Project_Half.Value;

		public static System.Drawing.Image Project_OneAndAHalf => lazy_Project_OneAndAHalf.Value;

		public static System.Drawing.Image Project_Double => lazy_Project_Double.Value;

		public static System.Drawing.Image ProjectWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:
					return Project_Half;

				case IconSize.Normal:
					return Project;

				case IconSize.NormalUnscaled:
					return Project_Unscaled;

				case IconSize.OneAndAHalf:
					return Project_OneAndAHalf;

				case IconSize.Double:
					return Project_Double;

				default:
					throw new NotSupportedException(string.Format("ProjectWithSize does not support size {0}", iconSize));
			}
		}

		public static System.Drawing.Image PublishedODataService_Raw => lazy_PublishedODataService_Raw.Value;

		public static System.Drawing.Image PublishedODataService => lazy_PublishedODataService.Value;

		public static System.Drawing.Image PublishedODataService_Unscaled => lazy_PublishedODataService_Unscaled.Value;

		public static System.Drawing.Image PublishedODataService_Half => lazy_PublishedODataService_Half.Value;

		public static System.Drawing.Image PublishedODataService_OneAndAHalf => lazy_PublishedODataService_OneAndAHalf.Value;

		public static System.Drawing.Image PublishedODataService_Double => lazy_PublishedODataService_Double.Value;

		public static System.Drawing.Image PublishedODataServiceWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:
					return PublishedODataService_Half;

				case IconSize.Normal:
					return PublishedODataService;

				case IconSize.NormalUnscaled:
					return PublishedODataService_Unscaled;

				case IconSize.OneAndAHalf:
					return PublishedODataService_OneAndAHalf;

				case IconSize.Double:
					return PublishedODataService_Double;

				default:
					throw new NotSupportedException(string.Format("PublishedODataServiceWithSize does not support size {0}", iconSize));
			}
		}

		public static System.Drawing.Image PublishedRestService_Raw => lazy_PublishedRestService_Raw.Value;

		public static System.Drawing.Image PublishedRestService => lazy_PublishedRestService.Value;

		public static System.Drawing.Image PublishedRestService_Unscaled => lazy_PublishedRestService_Unscaled.Value;

		public static System.Drawing.Image PublishedRestService_Half => lazy_PublishedRestService_Half.Value;

		public static System.Drawing.Image PublishedRestService_OneAndAHalf => lazy_PublishedRestService_OneAndAHalf.Value;

		public static System.Drawing.Image PublishedRestService_Double => lazy_PublishedRestService_Double.Value;

		public static System.Drawing.Image PublishedRestServiceWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:
					return PublishedRestService_Half;

				case IconSize.Normal:
					return PublishedRestService;

				case IconSize.NormalUnscaled:
					return PublishedRestService_Unscaled;

				case IconSize.OneAndAHalf:
					return PublishedRestService_OneAndAHalf;

				case IconSize.Double:
					return PublishedRestService_Double;

				default:
					throw new NotSupportedException(string.Format("PublishedRestServiceWithSize does not support size {0}", iconSize));
			}
		}

		public static System.Drawing.Image PublishedWebService_Raw => lazy_PublishedWebService_Raw.Value;

		public static System.Drawing.Image PublishedWebService => lazy_PublishedWebService.Value;

		public static System.Drawing.Image PublishedWebService_Unscaled => lazy_PublishedWebService_Unscaled.Value;

		public static System.Drawing.Image PublishedWebService_Half => lazy_PublishedWebService_Half.Value;

		public static System.Drawing.Image PublishedWebService_OneAndAHalf => lazy_PublishedWebService_OneAndAHalf.Value;

		public static System.Drawing.Image PublishedWebService_Double => lazy_PublishedWebService_Double.Value;

		public static System.Drawing.Image PublishedWebServiceWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:
					return PublishedWebService_Half;

				case IconSize.Normal:
					return PublishedWebService;

				case IconSize.NormalUnscaled:
					return PublishedWebService_Unscaled;

				case IconSize.OneAndAHalf:
					return PublishedWebService_OneAndAHalf;

				case IconSize.Double:
					return PublishedWebService_Double;

				default:
					throw new NotSupportedException(string.Format("PublishedWebServiceWithSize does not support size {0}", iconSize));
			}
		}

		public static System.Drawing.Image RadioButton_Raw => lazy_RadioButton_Raw.Value;

		public static System.Drawing.Image RadioButton => lazy_RadioButton.Value;

		public static System.Drawing.Image RadioButton_Unscaled => lazy_RadioButton_Unscaled.Value;

		public static System.Drawing.Image RadioButton_Half => lazy_RadioButton_Half.Value;

		public static System.Drawing.Image RadioButton_OneAndAHalf => lazy_RadioButton_OneAndAHalf.Value;

		public static System.Drawing.Image RadioButton_Double => lazy_RadioButton_Double.Value;

		public static System.Drawing.Image RadioButtonWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:
					return RadioButton_Half;

				case IconSize.Normal:
					return RadioButton;

				case IconSize.NormalUnscaled:
					return RadioButton_Unscaled;

				case IconSize.OneAndAHalf:
					return RadioButton_OneAndAHalf;

				case IconSize.Double:
					return RadioButton_Double;

				default:
					throw new NotSupportedException(string.Format("RadioButtonWithSize does not support size {0}", iconSize));
			}
		}

		public static System.Drawing.Image RedLight_Raw => lazy_RedLight_Raw.Value;

		public static System.Drawing.Image RedLight => lazy_RedLight.Value;

		public static System.Drawing.Image RedLight_Unscaled => lazy_RedLight_Unscaled.Value;

		public static System.Drawing.Image RedLight_Half => lazy_RedLight_Half.Value;

		public static System.Drawing.Image RedLight_OneAndAHalf => lazy_RedLight_OneAndAHalf.Value;

		public static System.Drawing.Image RedLight_Double => lazy_RedLight_Double.Value;

		public static System.Drawing.Image RedLightWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:
					return RedLight_Half;

				case IconSize.Normal:
					return RedLight;

				case IconSize.NormalUnscaled:
					return RedLight_Unscaled;

				case IconSize.OneAndAHalf:
					return RedLight_OneAndAHalf;

				case IconSize.Double:
					return RedLight_Double;

				default:
					throw new NotSupportedException(string.Format("RedLightWithSize does not support size {0}", iconSize));
			}
		}

		public static System.Drawing.Image Redo_Raw => lazy_Redo_Raw.Value;

		public static System.Drawing.Image Redo => lazy_Redo.Value;

		public static System.Drawing.Image Redo_Unscaled => lazy_Redo_Unscaled.Value;

		public static System.Drawing.Image Redo_Half => lazy_Redo_Half.Value;

		public static System.Drawing.Image Redo_OneAndAHalf => lazy_Redo_OneAndAHalf.Value;

		public static System.Drawing.Image Redo_Double => lazy_Redo_Double.Value;

		public static System.Drawing.Image RedoWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:
					return Redo_Half;

				case IconSize.Normal:
					return Redo;

				case IconSize.NormalUnscaled:
					return Redo_Unscaled;

				case IconSize.OneAndAHalf:
					return Redo_OneAndAHalf;

				case IconSize.Double:
					return Redo_Double;

				default:
					throw new NotSupportedException(string.Format("RedoWithSize does not support size {0}", iconSize));
			}
		}

		public static System.Drawing.Image ReferenceSelector_Raw => lazy_ReferenceSelector_Raw.Value;

		public static System.Drawing.Image ReferenceSelector => lazy_ReferenceSelector.Value;

		public static System.Drawing.Image ReferenceSelector_Unscaled => lazy_ReferenceSelector_Unscaled.Value;

		public static System.Drawing.Image ReferenceSelector_Half => lazy_ReferenceSelector_Half.Value;

		public static System.Drawing.Image ReferenceSelector_OneAndAHalf => lazy_ReferenceSelector_OneAndAHalf.Value;

		public static System.Drawing.Image ReferenceSelector_Double => lazy_ReferenceSelector_Double.Value;

		public static System.Drawing.Image ReferenceSelectorWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:
					return ReferenceSelector_Half;

				case IconSize.Normal:
					return ReferenceSelector;

				case IconSize.NormalUnscaled:
					return ReferenceSelector_Unscaled;

				case IconSize.OneAndAHalf:
					return ReferenceSelector_OneAndAHalf;

				case IconSize.Double:
					return ReferenceSelector_Double;

				default:
					throw new NotSupportedException(string.Format("ReferenceSelectorWithSize does not support size {0}", iconSize));
			}
		}

		public static System.Drawing.Image ReferenceSetSelector_Raw => lazy_ReferenceSetSelector_Raw.Value;

		public static System.Drawing.Image ReferenceSetSelector => lazy_ReferenceSetSelector.Value;

		public static System.Drawing.Image ReferenceSetSelector_Unscaled => lazy_ReferenceSetSelector_Unscaled.Value;

		public static System.Drawing.Image ReferenceSetSelector_Half => lazy_ReferenceSetSelector_Half.Value;

		public static System.Drawing.Image ReferenceSetSelector_OneAndAHalf => lazy_ReferenceSetSelector_OneAndAHalf.Value;

		public static System.Drawing.Image ReferenceSetSelector_Double => lazy_ReferenceSetSelector_Double.Value;

		public static System.Drawing.Image ReferenceSetSelectorWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:
					return ReferenceSetSelector_Half;

				case IconSize.Normal:
					return ReferenceSetSelector;

				case IconSize.NormalUnscaled:
					return ReferenceSetSelector_Unscaled;

				case IconSize.OneAndAHalf:
					return ReferenceSetSelector_OneAndAHalf;

				case IconSize.Double:
					return ReferenceSetSelector_Double;

				default:
					throw new NotSupportedException(string.Format("ReferenceSetSelectorWithSize does not support size {0}", iconSize));
			}
		}

		public static System.Drawing.Image Refresh_Raw => lazy_Refresh_Raw.Value;

		public static System.Drawing.Image Refresh => lazy_Refresh.Value;

		public static System.Drawing.Image Refresh_Unscaled => lazy_Refresh_Unscaled.Value;

		public static System.Drawing.Image Refresh_Half => lazy_Refresh_Half.Value;

		public static System.Drawing.Image Refresh_OneAndAHalf => lazy_Refresh_OneAndAHalf.Value;

		public static System.Drawing.Image Refresh_Double => lazy_Refresh_Double.Value;

		public static System.Drawing.Image RefreshWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:
					return Refresh_Half;

				case IconSize.Normal:
					return Refresh;

				case IconSize.NormalUnscaled:
					return Refresh_Unscaled;

				case IconSize.OneAndAHalf:
					return Refresh_OneAndAHalf;

				case IconSize.Double:
					return Refresh_Double;

				default:
					throw new NotSupportedException(string.Format("RefreshWithSize does not support size {0}", iconSize));
			}
		}

		public static System.Drawing.Image RegularExpression_Raw => lazy_RegularExpression_Raw.Value;

		public static System.Drawing.Image RegularExpression => lazy_RegularExpression.Value;

		public static System.Drawing.Image RegularExpression_Unscaled => lazy_RegularExpression_Unscaled.Value;

		public static System.Drawing.Image RegularExpression_Half => lazy_RegularExpression_Half.Value;

		public static System.Drawing.Image RegularExpression_OneAndAHalf => lazy_RegularExpression_OneAndAHalf.Value;

		public static System.Drawing.Image RegularExpression_Double => lazy_RegularExpression_Double.Value;

		public static System.Drawing.Image RegularExpressionWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:
					return RegularExpression_Half;

				case IconSize.Normal:
					return RegularExpression;

				case IconSize.NormalUnscaled:
					return RegularExpression_Unscaled;

				case IconSize.OneAndAHalf:
					return RegularExpression_OneAndAHalf;

				case IconSize.Double:
					return RegularExpression_Double;

				default:
					throw new NotSupportedException(string.Format("RegularExpressionWithSize does not support size {0}", iconSize));
			}
		}

		public static System.Drawing.Image RemoteAssociation_Raw => lazy_RemoteAssociation_Raw.Value;

		public static System.Drawing.Image RemoteAssociation => lazy_RemoteAssociation.Value;

		public static System.Drawing.Image RemoteAssociation_Unscaled => lazy_RemoteAssociation_Unscaled.Value;

		public static System.Drawing.Image RemoteAssociation_Half => lazy_RemoteAssociation_Half.Value;

		public static System.Drawing.Image RemoteAssociation_OneAndAHalf => lazy_RemoteAssociation_OneAndAHalf.Value;

		public static System.Drawing.Image RemoteAssociation_Double => lazy_RemoteAssociation_Double.Value;

		public static System.Drawing.Image RemoteAssociationWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:
					return RemoteAssociation_Half;

				case IconSize.Normal:
					return RemoteAssociation;

				case IconSize.NormalUnscaled:
					return RemoteAssociation_Unscaled;

				case IconSize.OneAndAHalf:
					return RemoteAssociation_OneAndAHalf;

				case IconSize.Double:
					return RemoteAssociation_Double;

				default:
					throw new NotSupportedException(string.Format("RemoteAssociationWithSize does not support size {0}", iconSize));
			}
		}

		public static System.Drawing.Image RemoteAssociationGroup_Raw => lazy_RemoteAssociationGroup_Raw.Value;

		public static System.Drawing.Image RemoteAssociationGroup => lazy_RemoteAssociationGroup.Value;

		public static System.Drawing.Image RemoteAssociationGroup_Unscaled => lazy_RemoteAssociationGroup_Unscaled.Value;

		public static System.Drawing.Image RemoteAssociationGroup_Half => lazy_RemoteAssociationGroup_Half.Value;

		public static System.Drawing.Image RemoteAssociationGroup_OneAndAHalf => lazy_RemoteAssociationGroup_OneAndAHalf.Value;

		public static System.Drawing.Image RemoteAssociationGroup_Double => lazy_RemoteAssociationGroup_Double.Value;

		public static System.Drawing.Image RemoteAssociationGroupWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:
					return RemoteAssociationGroup_Half;

				case IconSize.Normal:
					return RemoteAssociationGroup;

				case IconSize.NormalUnscaled:
					return RemoteAssociationGroup_Unscaled;

				case IconSize.OneAndAHalf:
					return RemoteAssociationGroup_OneAndAHalf;

				case IconSize.Double:
					return RemoteAssociationGroup_Double;

				default:
					throw new NotSupportedException(string.Format("RemoteAssociationGroupWithSize does not support size {0}", iconSize));
			}
		}

		public static System.Drawing.Image Remove_Raw => lazy_Remove_Raw.Value;

		public static System.Drawing.Image Remove => lazy_Remove.Value;

		public static System.Drawing.Image Remove_Unscaled => lazy_Remove_Unscaled.Value;

		public static System.Drawing.Image Remove_Half => lazy_Remove_Half.Value;

		public static System.Drawing.Image Remove_OneAndAHalf => lazy_Remove_OneAndAHalf.Value;

		public static System.Drawing.Image Remove_Double => lazy_Remove_Double.Value;

		public static System.Drawing.Image RemoveWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:
					return Remove_Half;

				case IconSize.Normal:
					return Remove;

				case IconSize.NormalUnscaled:
					return Remove_Unscaled;

				case IconSize.OneAndAHalf:
					return Remove_OneAndAHalf;

				case IconSize.Double:
					return Remove_Double;

				default:
					throw new NotSupportedException(string.Format("RemoveWithSize does not support size {0}", iconSize));
			}
		}

		public static System.Drawing.Image Rename_Raw => lazy_Rename_Raw.Value;

		public static System.Drawing.Image Rename => lazy_Rename.Value;

		public static System.Drawing.Image Rename_Unscaled => lazy_Rename_Unscaled.Value;

		public static System.Drawing.Image Rename_Half => lazy_Rename_Half.Value;

		public static System.Drawing.Image Rename_OneAndAHalf => lazy_Rename_OneAndAHalf.Value;

		public static System.Drawing.Image Rename_Double => lazy_Rename_Double.Value;

		public static System.Drawing.Image RenameWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:
					return Rename_Half;

				case IconSize.Normal:
					return Rename;

				case IconSize.NormalUnscaled:
					return Rename_Unscaled;

				case IconSize.OneAndAHalf:
					return Rename_OneAndAHalf;

				case IconSize.Double:
					return Rename_Double;

				default:
					throw new NotSupportedException(string.Format("RenameWithSize does not support size {0}", iconSize));
			}
		}

		public static System.Drawing.Image ReportChart_Raw => lazy_ReportChart_Raw.Value;

		public static System.Drawing.Image ReportChart => lazy_ReportChart.Value;

		public static System.Drawing.Image ReportChart_Unscaled => lazy_ReportChart_Unscaled.Value;

		public static System.Drawing.Image ReportChart_Half => lazy_ReportChart_Half.Value;

		public static System.Drawing.Image ReportChart_OneAndAHalf => lazy_ReportChart_OneAndAHalf.Value;

		public static System.Drawing.Image ReportChart_Double => lazy_ReportChart_Double.Value;

		public static System.Drawing.Image ReportChartWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:
					return ReportChart_Half;

				case IconSize.Normal:
					return ReportChart;

				case IconSize.NormalUnscaled:
					return ReportChart_Unscaled;

				case IconSize.OneAndAHalf:
					return ReportChart_OneAndAHalf;

				case IconSize.Double:
					return ReportChart_Double;

				default:
					throw new NotSupportedException(string.Format("ReportChartWithSize does not support size {0}", iconSize));
			}
		}

		public static System.Drawing.Image ReportDateParameter_Raw => lazy_ReportDateParameter_Raw.Value;

		public static System.Drawing.Image ReportDateParameter => lazy_ReportDateParameter.Value;

		public static System.Drawing.Image ReportDateParameter_Unscaled => lazy_ReportDateParameter_Unscaled.Value;

		public static System.Drawing.Image ReportDateParameter_Half => lazy_ReportDateParameter_Half.Value;

		public static System.Drawing.Image ReportDateParameter_OneAndAHalf => lazy_ReportDateParameter_OneAndAHalf.Value;

		public static System.Drawing.Image ReportDateParameter_Double => lazy_ReportDateParameter_Double.Value;

		public static System.Drawing.Image ReportDateParameterWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:
					return ReportDateParameter_Half;

				case IconSize.Normal:
					return ReportDateParameter;

				case IconSize.NormalUnscaled:
					return ReportDateParameter_Unscaled;

				case IconSize.OneAndAHalf:
					return ReportDateParameter_OneAndAHalf;

				case IconSize.Double:
					return ReportDateParameter_Double;

				default:
					throw new NotSupportedException(string.Format("ReportDateParameterWithSize does not support size {0}", iconSize));
			}
		}

		public static System.Drawing.Image ReportGrid_Raw => lazy_ReportGrid_Raw.Value;

		public static System.Drawing.Image ReportGrid => lazy_ReportGrid.Value;

		public static System.Drawing.Image ReportGrid_Unscaled => lazy_ReportGrid_Unscaled.Value;

		public static System.Drawing.Image ReportGrid_Half => lazy_ReportGrid_Half.Value;

		public static System.Drawing.Image ReportGrid_OneAndAHalf => lazy_ReportGrid_OneAndAHalf.Value;

		public static System.Drawing.Image ReportGrid_Double => lazy_ReportGrid_Double.Value;

		public static System.Drawing.Image ReportGridWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:
					return ReportGrid_Half;

				case IconSize.Normal:
					return ReportGrid;

				case IconSize.NormalUnscaled:
					return ReportGrid_Unscaled;

				case IconSize.OneAndAHalf:
					return ReportGrid_OneAndAHalf;

				case IconSize.Double:
					return ReportGrid_Double;

				default:
					throw new NotSupportedException(string.Format("ReportGridWithSize does not support size {0}", iconSize));
			}
		}

		public static System.Drawing.Image ReportParameter_Raw => lazy_ReportParameter_Raw.Value;

		public static System.Drawing.Image ReportParameter => lazy_ReportParameter.Value;

		public static System.Drawing.Image ReportParameter_Unscaled => lazy_ReportParameter_Unscaled.Value;

		public static System.Drawing.Image ReportParameter_Half => lazy_ReportParameter_Half.Value;

		public static System.Drawing.Image ReportParameter_OneAndAHalf => lazy_ReportParameter_OneAndAHalf.Value;

		public static System.Drawing.Image ReportParameter_Double => lazy_ReportParameter_Double.Value;

		public static System.Drawing.Image ReportParameterWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half:
					return ReportParameter_Half;

				case IconSize.Normal:
					return ReportParameter;

				case IconSize.NormalUnscaled:
					return ReportParameter_Unscaled;

				case IconSize.OneAndAHalf:
					return ReportParameter_OneAndAHalf;

				case IconSize.Double:
					return ReportParameter_Double;

				default:
					throw new NotSupportedException(string.Format("ReportParameterWithSize does not support size {0}", iconSize));
			}
		}
	} 
}
