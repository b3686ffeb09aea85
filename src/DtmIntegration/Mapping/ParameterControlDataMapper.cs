/*
 * Base mapper for parameter controls. It adds value, unit, state and tooltip handling on top of
 * the general control mapping. Layout attributes are copied as given. Control data updates only
 * the fields the XML actually carries, so a partial data document leaves the other view model
 * values as they were.
 */
using MmSoftware.DtmManager.DtmUi.ViewModel;
using SE.FXM.UtilityLib.XmlEntities.FdtControls;

namespace CydaVel.DtmIntegration.Mapping
{
    internal abstract class ParameterControlDataMapper<TLayoutInfo, TControlInfo, TViewModel>
        : ViewModelControlMapper<TLayoutInfo, TControlInfo, TViewModel>
        where TViewModel : ParameterControlViewModel
        where TLayoutInfo : FdtParameterControlInfo
        where TControlInfo : ControlDataInfo
    {
        /// <summary>
        /// Reference fields count as present when non-null. Value-type fields count as present only
        /// when their Specified flag is set. For example, Modified = false with ModifiedSpecified =
        /// false leaves the current Modified value untouched.
        /// </summary>
        public override void MapControlData(TControlInfo controlDataInfo, TViewModel controlViewModel)
        {
            base.MapControlData(controlDataInfo, controlViewModel);
            if (!ReferenceEquals(null, controlDataInfo.Value))
            {
                // The value string is parsed by the view model rather than assigned, so each
                // control type interprets it in its own format.
                controlViewModel.ApplyValueFromString(controlDataInfo.Value);
            }

            if (!ReferenceEquals(null, controlDataInfo.Unit))
            {
                controlViewModel.Unit = controlDataInfo.Unit;
            }

            if (controlDataInfo.ModifiedSpecified)
            {
                controlViewModel.Modified = controlDataInfo.Modified;
            }

            if (controlDataInfo.RefreshingSpecified)
            {
                controlViewModel.Refreshing = controlDataInfo.Refreshing;
            }

            if (controlDataInfo.AvailableSpecified)
            {
                controlViewModel.Available = controlDataInfo.Available;
            }

            if (!ReferenceEquals(null, controlDataInfo.SemanticError))
            {
                controlViewModel.SemanticError = controlDataInfo.SemanticError;
            }

            if (!ReferenceEquals(null, controlDataInfo.Tooltip))
            {
                controlViewModel.Tooltip = controlDataInfo.Tooltip;
            }

            if (controlDataInfo.VisibleSpecified)
            {
                controlViewModel.Visible = controlDataInfo.Visible;
            }
        }

        /// <summary>
        /// Unlike control data, layout values are assigned unconditionally, so a null tooltip or
        /// unit in the layout clears the view model's value.
        /// </summary>
        protected override void MapLayoutAttributes(TViewModel controlViewModel, TLayoutInfo fdtControlInfo)
        {
            base.MapLayoutAttributes(controlViewModel, fdtControlInfo);
            controlViewModel.Tooltip = fdtControlInfo.Tooltip;
            controlViewModel.Unit = fdtControlInfo.Unit;
        }
    }
}
