using Zenranix.Common;
namespace Zenranix.Modeler.Theming
{
    public static partial class EtoIcons
    {
        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/Deprecation/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Deprecation { get => GetImage("Zenranix.Modeler.Theming.Icons.Deprecation.png", "Zenranix.Modeler.Theming.Icons.Dark.Deprecation.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/Desktop/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Desktop { get => GetImage("Zenranix.Modeler.Theming.Icons.Desktop.png", "Zenranix.Modeler.Theming.Icons.Dark.Desktop.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/DesktopNavigation/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image DesktopNavigation { get => GetImage("Zenranix.Modeler.Theming.Icons.DesktopNavigation.png", "Zenranix.Modeler.Theming.Icons.Dark.DesktopNavigation.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/DesktopOffline/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image DesktopOffline { get => GetImage("Zenranix.Modeler.Theming.Icons.DesktopOffline.png", "Zenranix.Modeler.Theming.Icons.Dark.DesktopOffline.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/DesktopOfflineWhite/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image DesktopOfflineWhite { get => GetImage("Zenranix.Modeler.Theming.Icons.DesktopOfflineWhite.png", "Zenranix.Modeler.Theming.Icons.Dark.DesktopOfflineWhite.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/DesktopWhite/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image DesktopWhite { get => GetImage("Zenranix.Modeler.Theming.Icons.DesktopWhite.png", "Zenranix.Modeler.Theming.Icons.Dark.DesktopWhite.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/DeviceProfiles/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image DeviceProfiles { get => GetImage("Zenranix.Modeler.Theming.Icons.DeviceProfiles.png", "Zenranix.Modeler.Theming.Icons.Dark.DeviceProfiles.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/DivContainer/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image DivContainer { get => GetImage("Zenranix.Modeler.Theming.Icons.DivContainer.png", "Zenranix.Modeler.Theming.Icons.Dark.DivContainer.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/Documentation/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Documentation { get => GetImage("Zenranix.Modeler.Theming.Icons.Documentation.png", "Zenranix.Modeler.Theming.Icons.Dark.Documentation.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/DomainModel/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image DomainModel { get => GetImage("Zenranix.Modeler.Theming.Icons.DomainModel.png", "Zenranix.Modeler.Theming.Icons.Dark.DomainModel.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/DomainModelAutonumber/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image DomainModelAutonumber { get => GetImage("Zenranix.Modeler.Theming.Icons.DomainModelAutonumber.png", "Zenranix.Modeler.Theming.Icons.Dark.DomainModelAutonumber.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/DomainModelBinary/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image DomainModelBinary { get => GetImage("Zenranix.Modeler.Theming.Icons.DomainModelBinary.png", "Zenranix.Modeler.Theming.Icons.Dark.DomainModelBinary.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/DomainModelBoolean/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image DomainModelBoolean { get => GetImage("Zenranix.Modeler.Theming.Icons.DomainModelBoolean.png", "Zenranix.Modeler.Theming.Icons.Dark.DomainModelBoolean.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/DomainModelDateTime/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image DomainModelDateTime { get => GetImage("Zenranix.Modeler.Theming.Icons.DomainModelDateTime.png", "Zenranix.Modeler.Theming.Icons.Dark.DomainModelDateTime.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/DomainModelDecimal/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image DomainModelDecimal { get => GetImage("Zenranix.Modeler.Theming.Icons.DomainModelDecimal.png", "Zenranix.Modeler.Theming.Icons.Dark.DomainModelDecimal.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/DomainModelEnumeration/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image DomainModelEnumeration { get => GetImage("Zenranix.Modeler.Theming.Icons.DomainModelEnumeration.png", "Zenranix.Modeler.Theming.Icons.Dark.DomainModelEnumeration.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/DomainModelHashedString/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image DomainModelHashedString { get => GetImage("Zenranix.Modeler.Theming.Icons.DomainModelHashedString.png", "Zenranix.Modeler.Theming.Icons.Dark.DomainModelHashedString.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/DomainModelInteger/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image DomainModelInteger { get => GetImage("Zenranix.Modeler.Theming.Icons.DomainModelInteger.png", "Zenranix.Modeler.Theming.Icons.Dark.DomainModelInteger.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/DomainModelLong/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image DomainModelLong { get => GetImage("Zenranix.Modeler.Theming.Icons.DomainModelLong.png", "Zenranix.Modeler.Theming.Icons.Dark.DomainModelLong.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/DomainModelString/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image DomainModelString { get => GetImage("Zenranix.Modeler.Theming.Icons.DomainModelString.png", "Zenranix.Modeler.Theming.Icons.Dark.DomainModelString.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/DoNothing/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image DoNothing { get => GetImage("Zenranix.Modeler.Theming.Icons.DoNothing.png", "Zenranix.Modeler.Theming.Icons.Dark.DoNothing.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/Down/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Down { get => GetImage("Zenranix.Modeler.Theming.Icons.Down.png", "Zenranix.Modeler.Theming.Icons.Dark.Down.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/Dragger/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Dragger { get => GetImage("Zenranix.Modeler.Theming.Icons.Dragger.png", "Zenranix.Modeler.Theming.Icons.Dark.Dragger.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/DragHandle/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image DragHandle { get => GetImage("Zenranix.Modeler.Theming.Icons.DragHandle.png", "Zenranix.Modeler.Theming.Icons.Dark.DragHandle.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/DropDown/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image DropDown { get => GetImage("Zenranix.Modeler.Theming.Icons.DropDown.png", "Zenranix.Modeler.Theming.Icons.Dark.DropDown.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/DropDownButton/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image DropDownButton { get => GetImage("Zenranix.Modeler.Theming.Icons.DropDownButton.png", "Zenranix.Modeler.Theming.Icons.Dark.DropDownButton.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/DropdownMenu/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image DropdownMenu { get => GetImage("Zenranix.Modeler.Theming.Icons.DropdownMenu.png", "Zenranix.Modeler.Theming.Icons.Dark.DropdownMenu.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/Duplicate/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Duplicate { get => GetImage("Zenranix.Modeler.Theming.Icons.Duplicate.png", "Zenranix.Modeler.Theming.Icons.Dark.Duplicate.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/DynamicImageViewer/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image DynamicImageViewer { get => GetImage("Zenranix.Modeler.Theming.Icons.DynamicImageViewer.png", "Zenranix.Modeler.Theming.Icons.Dark.DynamicImageViewer.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/DynamicLabel/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image DynamicLabel { get => GetImage("Zenranix.Modeler.Theming.Icons.DynamicLabel.png", "Zenranix.Modeler.Theming.Icons.Dark.DynamicLabel.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/Edit/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Edit { get => GetImage("Zenranix.Modeler.Theming.Icons.Edit.png", "Zenranix.Modeler.Theming.Icons.Dark.Edit.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/Entities/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Entities { get => GetImage("Zenranix.Modeler.Theming.Icons.Entities.png", "Zenranix.Modeler.Theming.Icons.Dark.Entities.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EntitiesDelete/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EntitiesDelete { get => GetImage("Zenranix.Modeler.Theming.Icons.EntitiesDelete.png", "Zenranix.Modeler.Theming.Icons.Dark.EntitiesDelete.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EntitiesDerived/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EntitiesDerived { get => GetImage("Zenranix.Modeler.Theming.Icons.EntitiesDerived.png", "Zenranix.Modeler.Theming.Icons.Dark.EntitiesDerived.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EntitiesEdit/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EntitiesEdit { get => GetImage("Zenranix.Modeler.Theming.Icons.EntitiesEdit.png", "Zenranix.Modeler.Theming.Icons.Dark.EntitiesEdit.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EntitiesListAggregate/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EntitiesListAggregate { get => GetImage("Zenranix.Modeler.Theming.Icons.EntitiesListAggregate.png", "Zenranix.Modeler.Theming.Icons.Dark.EntitiesListAggregate.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EntitiesListComparison/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EntitiesListComparison { get => GetImage("Zenranix.Modeler.Theming.Icons.EntitiesListComparison.png", "Zenranix.Modeler.Theming.Icons.Dark.EntitiesListComparison.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EntitiesListCreate/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EntitiesListCreate { get => GetImage("Zenranix.Modeler.Theming.Icons.EntitiesListCreate.png", "Zenranix.Modeler.Theming.Icons.Dark.EntitiesListCreate.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EntitiesRetrieveList/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EntitiesRetrieveList { get => GetImage("Zenranix.Modeler.Theming.Icons.EntitiesRetrieveList.png", "Zenranix.Modeler.Theming.Icons.Dark.EntitiesRetrieveList.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EntitiesRollback/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EntitiesRollback { get => GetImage("Zenranix.Modeler.Theming.Icons.EntitiesRollback.png", "Zenranix.Modeler.Theming.Icons.Dark.EntitiesRollback.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/Entity/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Entity { get => GetImage("Zenranix.Modeler.Theming.Icons.Entity.png", "Zenranix.Modeler.Theming.Icons.Dark.Entity.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EntityCast/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EntityCast { get => GetImage("Zenranix.Modeler.Theming.Icons.EntityCast.png", "Zenranix.Modeler.Theming.Icons.Dark.EntityCast.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EntityCommit/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EntityCommit { get => GetImage("Zenranix.Modeler.Theming.Icons.EntityCommit.png", "Zenranix.Modeler.Theming.Icons.Dark.EntityCommit.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EntityCreateChange/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EntityCreateChange { get => GetImage("Zenranix.Modeler.Theming.Icons.EntityCreateChange.png", "Zenranix.Modeler.Theming.Icons.Dark.EntityCreateChange.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EntityDebuggerObject/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EntityDebuggerObject { get => GetImage("Zenranix.Modeler.Theming.Icons.EntityDebuggerObject.png", "Zenranix.Modeler.Theming.Icons.Dark.EntityDebuggerObject.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EntityDelete/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EntityDelete { get => GetImage("Zenranix.Modeler.Theming.Icons.EntityDelete.png", "Zenranix.Modeler.Theming.Icons.Dark.EntityDelete.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EntityDerivedDebugger/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EntityDerivedDebugger { get => GetImage("Zenranix.Modeler.Theming.Icons.EntityDerivedDebugger.png", "Zenranix.Modeler.Theming.Icons.Dark.EntityDerivedDebugger.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EntityEdit/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EntityEdit { get => GetImage("Zenranix.Modeler.Theming.Icons.EntityEdit.png", "Zenranix.Modeler.Theming.Icons.Dark.EntityEdit.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EntityNonPersistable/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EntityNonPersistable { get => GetImage("Zenranix.Modeler.Theming.Icons.EntityNonPersistable.png", "Zenranix.Modeler.Theming.Icons.Dark.EntityNonPersistable.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EntityRemote/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EntityRemote { get => GetImage("Zenranix.Modeler.Theming.Icons.EntityRemote.png", "Zenranix.Modeler.Theming.Icons.Dark.EntityRemote.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EntityRemoteAdd/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EntityRemoteAdd { get => GetImage("Zenranix.Modeler.Theming.Icons.EntityRemoteAdd.png", "Zenranix.Modeler.Theming.Icons.Dark.EntityRemoteAdd.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EntityRemoteNoData/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EntityRemoteNoData { get => GetImage("Zenranix.Modeler.Theming.Icons.EntityRemoteNoData.png", "Zenranix.Modeler.Theming.Icons.Dark.EntityRemoteNoData.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EntityRetrieveObject/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EntityRetrieveObject { get => GetImage("Zenranix.Modeler.Theming.Icons.EntityRetrieveObject.png", "Zenranix.Modeler.Theming.Icons.Dark.EntityRetrieveObject.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EntityRollback/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EntityRollback { get => GetImage("Zenranix.Modeler.Theming.Icons.EntityRollback.png", "Zenranix.Modeler.Theming.Icons.Dark.EntityRollback.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EntityTransparent/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EntityTransparent { get => GetImage("Zenranix.Modeler.Theming.Icons.EntityTransparent.png", "Zenranix.Modeler.Theming.Icons.Dark.EntityTransparent.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EntityView/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EntityView { get => GetImage("Zenranix.Modeler.Theming.Icons.EntityView.png", "Zenranix.Modeler.Theming.Icons.Dark.EntityView.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/Enumeration/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Enumeration { get => GetImage("Zenranix.Modeler.Theming.Icons.Enumeration.png", "Zenranix.Modeler.Theming.Icons.Dark.Enumeration.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/Environment/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Environment { get => GetImage("Zenranix.Modeler.Theming.Icons.Environment.png", "Zenranix.Modeler.Theming.Icons.Dark.Environment.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/Error_32/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Error_32 { get => GetImage("Zenranix.Modeler.Theming.Icons.Error_32.png", "Zenranix.Modeler.Theming.Icons.Dark.Error_32.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/Error/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Error { get => GetImage("Zenranix.Modeler.Theming.Icons.Error.png", "Zenranix.Modeler.Theming.Icons.Dark.Error.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/ErrorCheck/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image ErrorCheck { get => GetImage("Zenranix.Modeler.Theming.Icons.ErrorCheck.png", "Zenranix.Modeler.Theming.Icons.Dark.ErrorCheck.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/ErrorContinue/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image ErrorContinue { get => GetImage("Zenranix.Modeler.Theming.Icons.ErrorContinue.png", "Zenranix.Modeler.Theming.Icons.Dark.ErrorContinue.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/ErrorImage/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image ErrorImage { get => GetImage("Zenranix.Modeler.Theming.Icons.ErrorImage.png", "Zenranix.Modeler.Theming.Icons.Dark.ErrorImage.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/ErrorList/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image ErrorList { get => GetImage("Zenranix.Modeler.Theming.Icons.ErrorList.png", "Zenranix.Modeler.Theming.Icons.Dark.ErrorList.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EvaluationGuide/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EvaluationGuide { get => GetImage("Zenranix.Modeler.Theming.Icons.EvaluationGuide.png", "Zenranix.Modeler.Theming.Icons.Dark.EvaluationGuide.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EventBreak/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EventBreak { get => GetImage("Zenranix.Modeler.Theming.Icons.EventBreak.png", "Zenranix.Modeler.Theming.Icons.Dark.EventBreak.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EventContinue/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EventContinue { get => GetImage("Zenranix.Modeler.Theming.Icons.EventContinue.png", "Zenranix.Modeler.Theming.Icons.Dark.EventContinue.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EventEnd/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EventEnd { get => GetImage("Zenranix.Modeler.Theming.Icons.EventEnd.png", "Zenranix.Modeler.Theming.Icons.Dark.EventEnd.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EventError/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EventError { get => GetImage("Zenranix.Modeler.Theming.Icons.EventError.png", "Zenranix.Modeler.Theming.Icons.Dark.EventError.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EventsActive/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EventsActive { get => GetImage("Zenranix.Modeler.Theming.Icons.EventsActive.png", "Zenranix.Modeler.Theming.Icons.Dark.EventsActive.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EventScheduled/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EventScheduled { get => GetImage("Zenranix.Modeler.Theming.Icons.EventScheduled.png", "Zenranix.Modeler.Theming.Icons.Dark.EventScheduled.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EventsNone/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EventsNone { get => GetImage("Zenranix.Modeler.Theming.Icons.EventsNone.png", "Zenranix.Modeler.Theming.Icons.Dark.EventsNone.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/EventStart/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image EventStart { get => GetImage("Zenranix.Modeler.Theming.Icons.EventStart.png", "Zenranix.Modeler.Theming.Icons.Dark.EventStart.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/ExitFullScreen/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image ExitFullScreen { get => GetImage("Zenranix.Modeler.Theming.Icons.ExitFullScreen.png", "Zenranix.Modeler.Theming.Icons.Dark.ExitFullScreen.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/Expand/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Expand { get => GetImage("Zenranix.Modeler.Theming.Icons.Expand.png", "Zenranix.Modeler.Theming.Icons.Dark.Expand.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/ExpandAll/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image ExpandAll { get => GetImage("Zenranix.Modeler.Theming.Icons.ExpandAll.png", "Zenranix.Modeler.Theming.Icons.Dark.ExpandAll.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/ExpandedDropDown/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image ExpandedDropDown { get => GetImage("Zenranix.Modeler.Theming.Icons.ExpandedDropDown.png", "Zenranix.Modeler.Theming.Icons.Dark.ExpandedDropDown.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/ExpandedSplitButton/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image ExpandedSplitButton { get => GetImage("Zenranix.Modeler.Theming.Icons.ExpandedSplitButton.png", "Zenranix.Modeler.Theming.Icons.Dark.ExpandedSplitButton.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/ExpandTab/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image ExpandTab { get => GetImage("Zenranix.Modeler.Theming.Icons.ExpandTab.png", "Zenranix.Modeler.Theming.Icons.Dark.ExpandTab.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/Export/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Export { get => GetImage("Zenranix.Modeler.Theming.Icons.Export.png", "Zenranix.Modeler.Theming.Icons.Dark.Export.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/ExportCSV/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image ExportCSV { get => GetImage("Zenranix.Modeler.Theming.Icons.ExportCSV.png", "Zenranix.Modeler.Theming.Icons.Dark.ExportCSV.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/ExportMapping/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image ExportMapping { get => GetImage("Zenranix.Modeler.Theming.Icons.ExportMapping.png", "Zenranix.Modeler.Theming.Icons.Dark.ExportMapping.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/ExternalLink/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image ExternalLink { get => GetImage("Zenranix.Modeler.Theming.Icons.ExternalLink.png", "Zenranix.Modeler.Theming.Icons.Dark.ExternalLink.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/ExternalLinkPopup/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image ExternalLinkPopup { get => GetImage("Zenranix.Modeler.Theming.Icons.ExternalLinkPopup.png", "Zenranix.Modeler.Theming.Icons.Dark.ExternalLinkPopup.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/Eye/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Eye { get => GetImage("Zenranix.Modeler.Theming.Icons.Eye.png", "Zenranix.Modeler.Theming.Icons.Dark.Eye.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/FallbackImage_100/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image FallbackImage_100 { get => GetImage("Zenranix.Modeler.Theming.Icons.FallbackImage_100.png", "Zenranix.Modeler.Theming.Icons.Dark.FallbackImage_100.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/FallbackImage/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image FallbackImage { get => GetImage("Zenranix.Modeler.Theming.Icons.FallbackImage.png", "Zenranix.Modeler.Theming.Icons.Dark.FallbackImage.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/Feedback/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Feedback { get => GetImage("Zenranix.Modeler.Theming.Icons.Feedback.png", "Zenranix.Modeler.Theming.Icons.Dark.Feedback.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/FeedbackNote/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image FeedbackNote { get => GetImage("Zenranix.Modeler.Theming.Icons.FeedbackNote.png", "Zenranix.Modeler.Theming.Icons.Dark.FeedbackNote.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/FeedbackNoteActive/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image FeedbackNoteActive { get => GetImage("Zenranix.Modeler.Theming.Icons.FeedbackNoteActive.png", "Zenranix.Modeler.Theming.Icons.Dark.FeedbackNoteActive.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/Fetch/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Fetch { get => GetImage("Zenranix.Modeler.Theming.Icons.Fetch.png", "Zenranix.Modeler.Theming.Icons.Dark.Fetch.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/FileManager/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image FileManager { get => GetImage("Zenranix.Modeler.Theming.Icons.FileManager.png", "Zenranix.Modeler.Theming.Icons.Dark.FileManager.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/FilePreview/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image FilePreview { get => GetImage("Zenranix.Modeler.Theming.Icons.FilePreview.png", "Zenranix.Modeler.Theming.Icons.Dark.FilePreview.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/FileUpload/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image FileUpload { get => GetImage("Zenranix.Modeler.Theming.Icons.FileUpload.png", "Zenranix.Modeler.Theming.Icons.Dark.FileUpload.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/Filter/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Filter { get => GetImage("Zenranix.Modeler.Theming.Icons.Filter.png", "Zenranix.Modeler.Theming.Icons.Dark.Filter.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/Find/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Find { get => GetImage("Zenranix.Modeler.Theming.Icons.Find.png", "Zenranix.Modeler.Theming.Icons.Dark.Find.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/FindTab/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image FindTab { get => GetImage("Zenranix.Modeler.Theming.Icons.FindTab.png", "Zenranix.Modeler.Theming.Icons.Dark.FindTab.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/Finish/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Finish { get => GetImage("Zenranix.Modeler.Theming.Icons.Finish.png", "Zenranix.Modeler.Theming.Icons.Dark.Finish.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/Folder/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Folder { get => GetImage("Zenranix.Modeler.Theming.Icons.Folder.png", "Zenranix.Modeler.Theming.Icons.Dark.Folder.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/FolderExplore/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image FolderExplore { get => GetImage("Zenranix.Modeler.Theming.Icons.FolderExplore.png", "Zenranix.Modeler.Theming.Icons.Dark.FolderExplore.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/Footer/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Footer { get => GetImage("Zenranix.Modeler.Theming.Icons.Footer.png", "Zenranix.Modeler.Theming.Icons.Dark.Footer.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/Form/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Form { get => GetImage("Zenranix.Modeler.Theming.Icons.Form.png", "Zenranix.Modeler.Theming.Icons.Dark.Form.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/FormGenerate/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image FormGenerate { get => GetImage("Zenranix.Modeler.Theming.Icons.FormGenerate.png", "Zenranix.Modeler.Theming.Icons.Dark.FormGenerate.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/FormMobile/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image FormMobile { get => GetImage("Zenranix.Modeler.Theming.Icons.FormMobile.png", "Zenranix.Modeler.Theming.Icons.Dark.FormMobile.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/FormsDropdown/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image FormsDropdown { get => GetImage("Zenranix.Modeler.Theming.Icons.FormsDropdown.png", "Zenranix.Modeler.Theming.Icons.Dark.FormsDropdown.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/ForwardArrowWhite/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image ForwardArrowWhite { get => GetImage("Zenranix.Modeler.Theming.Icons.ForwardArrowWhite.png", "Zenranix.Modeler.Theming.Icons.Dark.ForwardArrowWhite.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/Function/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Function { get => GetImage("Zenranix.Modeler.Theming.Icons.Function.png", "Zenranix.Modeler.Theming.Icons.Dark.Function.png"); }

        /// <summary>
        /// <include file="../Documentation/Icons.xml" path="doc/GenerateReportButton/*" />
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image GenerateReportButton { get => GetImage("Zenranix.Modeler.Theming.Icons.GenerateReportButton.png", "Zenranix.Modeler.Theming.Icons.Dark.GenerateReportButton.png"); }
    }
}
