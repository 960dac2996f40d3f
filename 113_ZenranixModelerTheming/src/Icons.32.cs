/*
 * Exposes a set of named icons as static Image properties, each a one-line getter that returns the
 * Value of a matching lazy_ field. Every icon comes in several forms: a plain one, Unscaled, Half,
 * OneAndAHalf and Double sizes, plus Raw and DarkModeAware forms for most of them. A per-icon
 * WithSize method maps an IconSize value onto one of the five sized properties and throws for
 * anything else. Two private GetResourceValue overloads at the end load an embedded resource from
 * the assembly holding EtoIcons, decode it into a Bitmap and pass it through a caller-supplied
 * converter. The two-name overload first picks a light or dark resource name from the
 * isDarkModeEnabled flag.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Drawing.Drawing2D;

namespace Zenranix.Modeler.Theming
{
  public partial class Icons
  {

    //Icon: WorkflowMicroflowRetrieveWorkflowObject
    public static System.Drawing.Image WorkflowMicroflowRetrieveWorkflowObject_Double
    {
      // The getter does no work of its own. It returns whatever
      // lazy_WorkflowMicroflowRetrieveWorkflowObject_Double yields from Value, so the cost and
      // timing of building the image belong to that field, not to this property.
      get { return lazy_WorkflowMicroflowRetrieveWorkflowObject_Double.Value; }
    }

    /// <summary>
    /// Picks one of five sized variants by IconSize. For example, IconSize.OneAndAHalf returns
    /// WorkflowMicroflowRetrieveWorkflowObject_OneAndAHalf and IconSize.Default returns the
    /// unsuffixed property. The DarkModeAware form below is never returned from here, so callers
    /// who want it must read that property directly.
    /// </summary>
    public static System.Drawing.Image WorkflowMicroflowRetrieveWorkflowObjectWithSize(IconSize iconSize)
    {
      // Each case returns at once, so there is no fall-through between sizes. The order of the
      // cases (Half before Default) does not change the result.
      switch(iconSize)
      {
        case IconSize.Half:
          return Icons.WorkflowMicroflowRetrieveWorkflowObject_Half;
        case IconSize.Default:
          return Icons.WorkflowMicroflowRetrieveWorkflowObject;
        case IconSize.Unscaled:
          return Icons.WorkflowMicroflowRetrieveWorkflowObject_Unscaled;
        case IconSize.OneAndAHalf:
          return Icons.WorkflowMicroflowRetrieveWorkflowObject_OneAndAHalf;
        case IconSize.Double:
          return Icons.WorkflowMicroflowRetrieveWorkflowObject_Double;
        default:
          // Any IconSize value without a case ends here, including an integer cast to IconSize
          // that names no member. GetCurrentMethod().Name puts this method's own name into the
          // message. For example, (IconSize)7 gives
          // "WorkflowMicroflowRetrieveWorkflowObjectWithSize does not support size 7", because an
          // undefined enum value formats as its number.
          throw new NotSupportedException($"{MethodBase.GetCurrentMethod().Name} does not support size {iconSize}");
      }
    }
    /// <summary>
    /// Separate from the sized set. Its image comes from its own lazy_ field and is unaffected by
    /// whatever IconSize a caller passes to the WithSize method above.
    /// </summary>
    public static System.Drawing.Image WorkflowMicroflowRetrieveWorkflowObject_DarkModeAware
    {
      get { return lazy_WorkflowMicroflowRetrieveWorkflowObject_DarkModeAware.Value; }
    }

    //Icon: WorkflowMicroflowUnlock
    public static System.Drawing.Image WorkflowMicroflowUnlock_Raw
    {
      // The Raw form of WorkflowMicroflowUnlock, read from its own field.
      // WorkflowMicroflowUnlockWithSize never returns it, so it can only be reached through this
      // property.
      get { return lazy_WorkflowMicroflowUnlock_Raw.Value; }
    }

    /// <summary>
    /// The unsuffixed name is what IconSize.Default maps to in WorkflowMicroflowUnlockWithSize.
    /// Changing which field it reads changes the default-size icon everywhere that method is used.
    /// </summary>
    public static System.Drawing.Image WorkflowMicroflowUnlock
    {
      get { return lazy_WorkflowMicroflowUnlock.Value; }
    }

    /// <summary>
    /// Returned for IconSize.Unscaled. It is a property with its own backing field rather than
    /// being derived from the plain WorkflowMicroflowUnlock here.
    /// </summary>
    public static System.Drawing.Image WorkflowMicroflowUnlock_Unscaled
    {
      get { return lazy_WorkflowMicroflowUnlock_Unscaled.Value; }
    }

    /// <summary>
    /// Returned for IconSize.Half, and listed before Default in the switch below.
    /// </summary>
    public static System.Drawing.Image WorkflowMicroflowUnlock_Half
    {
      get { return lazy_WorkflowMicroflowUnlock_Half.Value; }
    }

    public static System.Drawing.Image WorkflowMicroflowUnlock_OneAndAHalf
    {
      get { return lazy_WorkflowMicroflowUnlock_OneAndAHalf.Value; }
    }

    public static System.Drawing.Image WorkflowMicroflowUnlock_Double
    {
      get { return lazy_WorkflowMicroflowUnlock_Double.Value; }
    }

    /// <summary>
    /// Follows the same mapping as every WithSize method in this class. Half, Unscaled, OneAndAHalf
    /// and Double each return the property with that suffix, and Default returns the unsuffixed
    /// WorkflowMicroflowUnlock.
    /// </summary>
    public static System.Drawing.Image WorkflowMicroflowUnlockWithSize(IconSize iconSize)
    {
      switch(iconSize)
      {
        case IconSize.Half:
          return Icons.WorkflowMicroflowUnlock_Half;
        case IconSize.Default:
          return Icons.WorkflowMicroflowUnlock;
        case IconSize.Unscaled:
          return Icons.WorkflowMicroflowUnlock_Unscaled;
        case IconSize.OneAndAHalf:
          return Icons.WorkflowMicroflowUnlock_OneAndAHalf;
        case IconSize.Double:
          return Icons.WorkflowMicroflowUnlock_Double;
        default:
          // The message is built with reflection, so its text follows the method's name if the
          // method is renamed. The lookup runs only on this error path, never for a supported
          // size.
          throw new NotSupportedException($"{MethodBase.GetCurrentMethod().Name} does not support size {iconSize}");
      }
    }
    /// <summary>
    /// Reads lazy_WorkflowMicroflowUnlock_DarkModeAware. This getter itself makes no choice between
    /// light and dark images.
    /// </summary>
    public static System.Drawing.Image WorkflowMicroflowUnlock_DarkModeAware
    {
      get { return lazy_WorkflowMicroflowUnlock_DarkModeAware.Value; }
    }

    //Icon: WorkflowMicroflowWorkflowOperation
    public static System.Drawing.Image WorkflowMicroflowWorkflowOperation_Raw
    {
      // Raw form of WorkflowMicroflowWorkflowOperation. Like the other Raw properties, it sits
      // outside the IconSize mapping.
      get { return lazy_WorkflowMicroflowWorkflowOperation_Raw.Value; }
    }

    public static System.Drawing.Image WorkflowMicroflowWorkflowOperation
    {
      // Reached by WorkflowMicroflowWorkflowOperationWithSize for IconSize.Default.
      get { return lazy_WorkflowMicroflowWorkflowOperation.Value; }
    }

    public static System.Drawing.Image WorkflowMicroflowWorkflowOperation_Unscaled
    {
      get { return lazy_WorkflowMicroflowWorkflowOperation_Unscaled.Value; }
    }

    public static System.Drawing.Image WorkflowMicroflowWorkflowOperation_Half
    {
      get { return lazy_WorkflowMicroflowWorkflowOperation_Half.Value; }
    }

    public static System.Drawing.Image WorkflowMicroflowWorkflowOperation_OneAndAHalf
    {
      get { return lazy_WorkflowMicroflowWorkflowOperation_OneAndAHalf.Value; }
    }

    public static System.Drawing.Image WorkflowMicroflowWorkflowOperation_Double
    {
      get { return lazy_WorkflowMicroflowWorkflowOperation_Double.Value; }
    }

    /// <summary>
    /// Worked example: WorkflowMicroflowWorkflowOperationWithSize(IconSize.Half) takes the first
    /// case and returns WorkflowMicroflowWorkflowOperation_Half, which reads
    /// lazy_WorkflowMicroflowWorkflowOperation_Half.Value. Each sized result is therefore whatever
    /// that one field holds.
    /// </summary>
    public static System.Drawing.Image WorkflowMicroflowWorkflowOperationWithSize(IconSize iconSize)
    {
      switch(iconSize)
      {
        case IconSize.Half:
          return Icons.WorkflowMicroflowWorkflowOperation_Half;
        case IconSize.Default:
          return Icons.WorkflowMicroflowWorkflowOperation;
        case IconSize.Unscaled:
          return Icons.WorkflowMicroflowWorkflowOperation_Unscaled;
        case IconSize.OneAndAHalf:
          return Icons.WorkflowMicroflowWorkflowOperation_OneAndAHalf;
        case IconSize.Double:
          return Icons.WorkflowMicroflowWorkflowOperation_Double;
        default:
          // If a member is added to IconSize without a matching case here, callers reach this
          // throw at run time. A switch statement over an enum gives no compiler warning for the
          // missing case, so every WithSize method in the class would need the new case added by
          // hand.
          throw new NotSupportedException($"{MethodBase.GetCurrentMethod().Name} does not support size {iconSize}");
      }
    }
    /// <summary>
    /// Not reachable through the WithSize method above. Its image comes from its own field,
    /// whatever size a caller asks for there.
    /// </summary>
    public static System.Drawing.Image WorkflowMicroflowWorkflowOperation_DarkModeAware
    {
      get { return lazy_WorkflowMicroflowWorkflowOperation_DarkModeAware.Value; }
    }

    //Icon: WorkflowMultiUserTask
    public static System.Drawing.Image WorkflowMultiUserTask_Raw
    {
      // Raw form of WorkflowMultiUserTask, read straight from its lazy_ field.
      get { return lazy_WorkflowMultiUserTask_Raw.Value; }
    }

    public static System.Drawing.Image WorkflowMultiUserTask
    {
      get { return lazy_WorkflowMultiUserTask.Value; }
    }

    public static System.Drawing.Image WorkflowMultiUserTask_Unscaled
    {
      get { return lazy_WorkflowMultiUserTask_Unscaled.Value; }
    }

    public static System.Drawing.Image WorkflowMultiUserTask_Half
    {
      get { return lazy_WorkflowMultiUserTask_Half.Value; }
    }

    public static System.Drawing.Image WorkflowMultiUserTask_OneAndAHalf
    {
      get { return lazy_WorkflowMultiUserTask_OneAndAHalf.Value; }
    }

    public static System.Drawing.Image WorkflowMultiUserTask_Double
    {
      get { return lazy_WorkflowMultiUserTask_Double.Value; }
    }

    /// <summary>
    /// For example, IconSize.Double returns WorkflowMultiUserTask_Double and IconSize.Unscaled
    /// returns WorkflowMultiUserTask_Unscaled. Any other value throws NotSupportedException rather
    /// than falling back to the default size.
    /// </summary>
    public static System.Drawing.Image WorkflowMultiUserTaskWithSize(IconSize iconSize)
    {
      switch(iconSize)
      {
        case IconSize.Half:
          return Icons.WorkflowMultiUserTask_Half;
        case IconSize.Default:
          return Icons.WorkflowMultiUserTask;
        case IconSize.Unscaled:
          return Icons.WorkflowMultiUserTask_Unscaled;
        case IconSize.OneAndAHalf:
          return Icons.WorkflowMultiUserTask_OneAndAHalf;
        case IconSize.Double:
          return Icons.WorkflowMultiUserTask_Double;
        default:
          // The exception carries the method name WorkflowMultiUserTaskWithSize and the rejected
          // size, so the message shows which icon lookup failed.
          throw new NotSupportedException($"{MethodBase.GetCurrentMethod().Name} does not support size {iconSize}");
      }
    }
    /// <summary>
    /// A separate property with its own field. It is not one of the five sizes the method above
    /// chooses from.
    /// </summary>
    public static System.Drawing.Image WorkflowMultiUserTask_DarkModeAware
    {
      get { return lazy_WorkflowMultiUserTask_DarkModeAware.Value; }
    }

    //Icon: WorkflowParallelSplit
    public static System.Drawing.Image WorkflowParallelSplit_Raw
    {
      // Raw form of WorkflowParallelSplit, outside the IconSize mapping.
      get { return lazy_WorkflowParallelSplit_Raw.Value; }
    }

    public static System.Drawing.Image WorkflowParallelSplit
    {
      get { return lazy_WorkflowParallelSplit.Value; }
    }

    public static System.Drawing.Image WorkflowParallelSplit_Unscaled
    {
      get { return lazy_WorkflowParallelSplit_Unscaled.Value; }
    }

    public static System.Drawing.Image WorkflowParallelSplit_Half
    {
      get { return lazy_WorkflowParallelSplit_Half.Value; }
    }

    public static System.Drawing.Image WorkflowParallelSplit_OneAndAHalf
    {
      get { return lazy_WorkflowParallelSplit_OneAndAHalf.Value; }
    }

    public static System.Drawing.Image WorkflowParallelSplit_Double
    {
      get { return lazy_WorkflowParallelSplit_Double.Value; }
    }

    /// <summary>
    /// IconSize.OneAndAHalf returns WorkflowParallelSplit_OneAndAHalf. No size is computed here;
    /// each case only reads an existing property.
    /// </summary>
    public static System.Drawing.Image WorkflowParallelSplitWithSize(IconSize iconSize)
    {
      switch(iconSize)
      {
        case IconSize.Half:
          return Icons.WorkflowParallelSplit_Half;
        case IconSize.Default:
          return Icons.WorkflowParallelSplit;
        case IconSize.Unscaled:
          return Icons.WorkflowParallelSplit_Unscaled;
        case IconSize.OneAndAHalf:
          return Icons.WorkflowParallelSplit_OneAndAHalf;
        case IconSize.Double:
          return Icons.WorkflowParallelSplit_Double;
        default:
          // Reached for any IconSize value that has no case above.
          throw new NotSupportedException($"{MethodBase.GetCurrentMethod().Name} does not support size {iconSize}");
      }
    }
    public static System.Drawing.Image WorkflowParallelSplit_DarkModeAware
    {
      get { return lazy_WorkflowParallelSplit_DarkModeAware.Value; }
    }

    //Icon: WorkflowTimer
    public static System.Drawing.Image WorkflowTimer_Raw
    {
      // Raw form of WorkflowTimer, read from lazy_WorkflowTimer_Raw.
      get { return lazy_WorkflowTimer_Raw.Value; }
    }

    public static System.Drawing.Image WorkflowTimer
    {
      get { return lazy_WorkflowTimer.Value; }
    }

    public static System.Drawing.Image WorkflowTimer_Unscaled
    {
      get { return lazy_WorkflowTimer_Unscaled.Value; }
    }

    public static System.Drawing.Image WorkflowTimer_Half
    {
      get { return lazy_WorkflowTimer_Half.Value; }
    }

    public static System.Drawing.Image WorkflowTimer_OneAndAHalf
    {
      get { return lazy_WorkflowTimer_OneAndAHalf.Value; }
    }

    public static System.Drawing.Image WorkflowTimer_Double
    {
      get { return lazy_WorkflowTimer_Double.Value; }
    }

    /// <summary>
    /// For example, WorkflowTimerWithSize(IconSize.Default) returns WorkflowTimer, the unsuffixed
    /// property, not a property named with a Default suffix.
    /// </summary>
    public static System.Drawing.Image WorkflowTimerWithSize(IconSize iconSize)
    {
      switch(iconSize)
      {
        case IconSize.Half:
          return Icons.WorkflowTimer_Half;
        case IconSize.Default:
          return Icons.WorkflowTimer;
        case IconSize.Unscaled:
          return Icons.WorkflowTimer_Unscaled;
        case IconSize.OneAndAHalf:
          return Icons.WorkflowTimer_OneAndAHalf;
        case IconSize.Double:
          return Icons.WorkflowTimer_Double;
        default:
          // An unsupported size throws instead of returning null, so callers never receive a null
          // image from this method.
          throw new NotSupportedException($"{MethodBase.GetCurrentMethod().Name} does not support size {iconSize}");
      }
    }
    /// <summary>
    /// Has its own field, separate from the sized WorkflowTimer properties.
    /// </summary>
    public static System.Drawing.Image WorkflowTimer_DarkModeAware
    {
      get { return lazy_WorkflowTimer_DarkModeAware.Value; }
    }

    //Icon: WorkflowUserTask
    public static System.Drawing.Image WorkflowUserTask_Raw
    {
      // Raw form of WorkflowUserTask.
      get { return lazy_WorkflowUserTask_Raw.Value; }
    }

    public static System.Drawing.Image WorkflowUserTask
    {
      get { return lazy_WorkflowUserTask.Value; }
    }

    public static System.Drawing.Image WorkflowUserTask_Unscaled
    {
      get { return lazy_WorkflowUserTask_Unscaled.Value; }
    }

    public static System.Drawing.Image WorkflowUserTask_Half
    {
      get { return lazy_WorkflowUserTask_Half.Value; }
    }

    public static System.Drawing.Image WorkflowUserTask_OneAndAHalf
    {
      get { return lazy_WorkflowUserTask_OneAndAHalf.Value; }
    }

    public static System.Drawing.Image WorkflowUserTask_Double
    {
      get { return lazy_WorkflowUserTask_Double.Value; }
    }

    /// <summary>
    /// Maps IconSize onto the WorkflowUserTask variants. For example, IconSize.Half returns
    /// WorkflowUserTask_Half.
    /// </summary>
    public static System.Drawing.Image WorkflowUserTaskWithSize(IconSize iconSize)
    {
      switch(iconSize)
      {
        case IconSize.Half:
          return Icons.WorkflowUserTask_Half;
        case IconSize.Default:
          return Icons.WorkflowUserTask;
        case IconSize.Unscaled:
          return Icons.WorkflowUserTask_Unscaled;
        case IconSize.OneAndAHalf:
          return Icons.WorkflowUserTask_OneAndAHalf;
        case IconSize.Double:
          return Icons.WorkflowUserTask_Double;
        default:
          // Values outside the five handled sizes end here, with this method's name in the
          // message.
          throw new NotSupportedException($"{MethodBase.GetCurrentMethod().Name} does not support size {iconSize}");
      }
    }
    public static System.Drawing.Image WorkflowUserTask_DarkModeAware
    {
      get { return lazy_WorkflowUserTask_DarkModeAware.Value; }
    }

    //Icon: WorkflowWaitForNotification
    public static System.Drawing.Image WorkflowWaitForNotification_Raw
    {
      // Raw form of WorkflowWaitForNotification, not returned by its WithSize method.
      get { return lazy_WorkflowWaitForNotification_Raw.Value; }
    }

    public static System.Drawing.Image WorkflowWaitForNotification
    {
      get { return lazy_WorkflowWaitForNotification.Value; }
    }

    public static System.Drawing.Image WorkflowWaitForNotification_Unscaled
    {
      get { return lazy_WorkflowWaitForNotification_Unscaled.Value; }
    }

    public static System.Drawing.Image WorkflowWaitForNotification_Half
    {
      get { return lazy_WorkflowWaitForNotification_Half.Value; }
    }

    public static System.Drawing.Image WorkflowWaitForNotification_OneAndAHalf
    {
      get { return lazy_WorkflowWaitForNotification_OneAndAHalf.Value; }
    }

    public static System.Drawing.Image WorkflowWaitForNotification_Double
    {
      get { return lazy_WorkflowWaitForNotification_Double.Value; }
    }

    /// <summary>
    /// IconSize.Unscaled returns WorkflowWaitForNotification_Unscaled. The other sizes follow the
    /// same suffix rule as the rest of the class.
    /// </summary>
    public static System.Drawing.Image WorkflowWaitForNotificationWithSize(IconSize iconSize)
    {
      switch(iconSize)
      {
        case IconSize.Half:
          return Icons.WorkflowWaitForNotification_Half;
        case IconSize.Default:
          return Icons.WorkflowWaitForNotification;
        case IconSize.Unscaled:
          return Icons.WorkflowWaitForNotification_Unscaled;
        case IconSize.OneAndAHalf:
          return Icons.WorkflowWaitForNotification_OneAndAHalf;
        case IconSize.Double:
          return Icons.WorkflowWaitForNotification_Double;
        default:
          // Throws with the method name and the unsupported size.
          throw new NotSupportedException($"{MethodBase.GetCurrentMethod().Name} does not support size {iconSize}");
      }
    }
    public static System.Drawing.Image WorkflowWaitForNotification_DarkModeAware
    {
      get { return lazy_WorkflowWaitForNotification_DarkModeAware.Value; }
    }

    //Icon: Wrench
    public static System.Drawing.Image Wrench_Raw
    {
      // Raw form of Wrench, read from lazy_Wrench_Raw.
      get { return lazy_Wrench_Raw.Value; }
    }

    public static System.Drawing.Image Wrench
    {
      get { return lazy_Wrench.Value; }
    }

    public static System.Drawing.Image Wrench_Unscaled
    {
      get { return lazy_Wrench_Unscaled.Value; }
    }

    public static System.Drawing.Image Wrench_Half
    {
      get { return lazy_Wrench_Half.Value; }
    }

    public static System.Drawing.Image Wrench_OneAndAHalf
    {
      get { return lazy_Wrench_OneAndAHalf.Value; }
    }

    public static System.Drawing.Image Wrench_Double
    {
      get { return lazy_Wrench_Double.Value; }
    }

    /// <summary>
    /// For example, WrenchWithSize(IconSize.Double) returns Wrench_Double. Reading the same size
    /// twice reads the same field's Value both times.
    /// </summary>
    public static System.Drawing.Image WrenchWithSize(IconSize iconSize)
    {
      switch(iconSize)
      {
        case IconSize.Half:
          return Icons.Wrench_Half;
        case IconSize.Default:
          return Icons.Wrench;
        case IconSize.Unscaled:
          return Icons.Wrench_Unscaled;
        case IconSize.OneAndAHalf:
          return Icons.Wrench_OneAndAHalf;
        case IconSize.Double:
          return Icons.Wrench_Double;
        default:
          // An undefined value such as (IconSize)99 produces "WrenchWithSize does not support size
          // 99".
          throw new NotSupportedException($"{MethodBase.GetCurrentMethod().Name} does not support size {iconSize}");
      }
    }
    /// <summary>
    /// Its own property and field, apart from the five sizes above.
    /// </summary>
    public static System.Drawing.Image Wrench_DarkModeAware
    {
      get { return lazy_Wrench_DarkModeAware.Value; }
    }

    //Icon: WriteRight
    public static System.Drawing.Image WriteRight_Raw
    {
      // Raw form of WriteRight.
      get { return lazy_WriteRight_Raw.Value; }
    }

    public static System.Drawing.Image WriteRight
    {
      get { return lazy_WriteRight.Value; }
    }

    public static System.Drawing.Image WriteRight_Unscaled
    {
      get { return lazy_WriteRight_Unscaled.Value; }
    }

    public static System.Drawing.Image WriteRight_Half
    {
      get { return lazy_WriteRight_Half.Value; }
    }

    public static System.Drawing.Image WriteRight_OneAndAHalf
    {
      get { return lazy_WriteRight_OneAndAHalf.Value; }
    }

    public static System.Drawing.Image WriteRight_Double
    {
      get { return lazy_WriteRight_Double.Value; }
    }

    /// <summary>
    /// IconSize.Default returns WriteRight, and every other handled size returns the property with
    /// the matching suffix.
    /// </summary>
    public static System.Drawing.Image WriteRightWithSize(IconSize iconSize)
    {
      switch(iconSize)
      {
        case IconSize.Half:
          return Icons.WriteRight_Half;
        case IconSize.Default:
          return Icons.WriteRight;
        case IconSize.Unscaled:
          return Icons.WriteRight_Unscaled;
        case IconSize.OneAndAHalf:
          return Icons.WriteRight_OneAndAHalf;
        case IconSize.Double:
          return Icons.WriteRight_Double;
        default:
          // Any other IconSize value throws NotSupportedException.
          throw new NotSupportedException($"{MethodBase.GetCurrentMethod().Name} does not support size {iconSize}");
      }
    }
    public static System.Drawing.Image WriteRight_DarkModeAware
    {
      get { return lazy_WriteRight_DarkModeAware.Value; }
    }

    //Icon: XML
    public static System.Drawing.Image XML_Raw
    {
      // Raw form of XML, read from lazy_XML_Raw.
      get { return lazy_XML_Raw.Value; }
    }

    public static System.Drawing.Image XML
    {
      get { return lazy_XML.Value; }
    }

    public static System.Drawing.Image XML_Unscaled
    {
      get { return lazy_XML_Unscaled.Value; }
    }

    public static System.Drawing.Image XML_Half
    {
      get { return lazy_XML_Half.Value; }
    }

    public static System.Drawing.Image XML_OneAndAHalf
    {
      get { return lazy_XML_OneAndAHalf.Value; }
    }

    public static System.Drawing.Image XML_Double
    {
      get { return lazy_XML_Double.Value; }
    }

    /// <summary>
    /// For example, XMLWithSize(IconSize.OneAndAHalf) returns XML_OneAndAHalf.
    /// </summary>
    public static System.Drawing.Image XMLWithSize(IconSize iconSize)
    {
      switch(iconSize)
      {
        case IconSize.Half:
          return Icons.XML_Half;
        case IconSize.Default:
          return Icons.XML;
        case IconSize.Unscaled:
          return Icons.XML_Unscaled;
        case IconSize.OneAndAHalf:
          return Icons.XML_OneAndAHalf;
        case IconSize.Double:
          return Icons.XML_Double;
        default:
          // Reached only when iconSize matches none of the five cases.
          throw new NotSupportedException($"{MethodBase.GetCurrentMethod().Name} does not support size {iconSize}");
      }
    }
    public static System.Drawing.Image XML_DarkModeAware
    {
      get { return lazy_XML_DarkModeAware.Value; }
    }

    //Icon: Xray
    public static System.Drawing.Image Xray_Raw
    {
      // Raw form of Xray.
      get { return lazy_Xray_Raw.Value; }
    }

    public static System.Drawing.Image Xray
    {
      get { return lazy_Xray.Value; }
    }

    public static System.Drawing.Image Xray_Unscaled
    {
      get { return lazy_Xray_Unscaled.Value; }
    }

    public static System.Drawing.Image Xray_Half
    {
      get { return lazy_Xray_Half.Value; }
    }

    public static System.Drawing.Image Xray_OneAndAHalf
    {
      get { return lazy_Xray_OneAndAHalf.Value; }
    }

    public static System.Drawing.Image Xray_Double
    {
      get { return lazy_Xray_Double.Value; }
    }

    /// <summary>
    /// IconSize.Half returns Xray_Half. The mapping is the same as in every other WithSize method
    /// in this class.
    /// </summary>
    public static System.Drawing.Image XrayWithSize(IconSize iconSize)
    {
      switch(iconSize)
      {
        case IconSize.Half:
          return Icons.Xray_Half;
        case IconSize.Default:
          return Icons.Xray;
        case IconSize.Unscaled:
          return Icons.Xray_Unscaled;
        case IconSize.OneAndAHalf:
          return Icons.Xray_OneAndAHalf;
        case IconSize.Double:
          return Icons.Xray_Double;
        default:
          // The message names XrayWithSize and the size that was passed.
          throw new NotSupportedException($"{MethodBase.GetCurrentMethod().Name} does not support size {iconSize}");
      }
    }
    public static System.Drawing.Image Xray_DarkModeAware
    {
      get { return lazy_Xray_DarkModeAware.Value; }
    }

    //Icon: YellowLight
    public static System.Drawing.Image YellowLight_Raw
    {
      // Raw form of YellowLight.
      get { return lazy_YellowLight_Raw.Value; }
    }

    public static System.Drawing.Image YellowLight
    {
      get { return lazy_YellowLight.Value; }
    }

    public static System.Drawing.Image YellowLight_Unscaled
    {
      get { return lazy_YellowLight_Unscaled.Value; }
    }

    public static System.Drawing.Image YellowLight_Half
    {
      get { return lazy_YellowLight_Half.Value; }
    }

    public static System.Drawing.Image YellowLight_OneAndAHalf
    {
      get { return lazy_YellowLight_OneAndAHalf.Value; }
    }

    public static System.Drawing.Image YellowLight_Double
    {
      get { return lazy_YellowLight_Double.Value; }
    }

    /// <summary>
    /// For example, IconSize.Unscaled returns YellowLight_Unscaled.
    /// </summary>
    public static System.Drawing.Image YellowLightWithSize(IconSize iconSize)
    {
      switch(iconSize)
      {
        case IconSize.Half:
          return Icons.YellowLight_Half;
        case IconSize.Default:
          return Icons.YellowLight;
        case IconSize.Unscaled:
          return Icons.YellowLight_Unscaled;
        case IconSize.OneAndAHalf:
          return Icons.YellowLight_OneAndAHalf;
        case IconSize.Double:
          return Icons.YellowLight_Double;
        default:
          // Thrown for any value outside the five handled sizes.
          throw new NotSupportedException($"{MethodBase.GetCurrentMethod().Name} does not support size {iconSize}");
      }
    }
    public static System.Drawing.Image YellowLight_DarkModeAware
    {
      get { return lazy_YellowLight_DarkModeAware.Value; }
    }

    //Icon: Zero
    public static System.Drawing.Image Zero_Raw
    {
      // Raw form of Zero, read from lazy_Zero_Raw.
      get { return lazy_Zero_Raw.Value; }
    }

    public static System.Drawing.Image Zero
    {
      get { return lazy_Zero.Value; }
    }

    public static System.Drawing.Image Zero_Unscaled
    {
      get { return lazy_Zero_Unscaled.Value; }
    }

    public static System.Drawing.Image Zero_Half
    {
      get { return lazy_Zero_Half.Value; }
    }

    public static System.Drawing.Image Zero_OneAndAHalf
    {
      get { return lazy_Zero_OneAndAHalf.Value; }
    }

    public static System.Drawing.Image Zero_Double
    {
      get { return lazy_Zero_Double.Value; }
    }

    /// <summary>
    /// IconSize.Double returns Zero_Double and IconSize.Default returns Zero.
    /// </summary>
    public static System.Drawing.Image ZeroWithSize(IconSize iconSize)
    {
      switch(iconSize)
      {
        case IconSize.Half:
          return Icons.Zero_Half;
        case IconSize.Default:
          return Icons.Zero;
        case IconSize.Unscaled:
          return Icons.Zero_Unscaled;
        case IconSize.OneAndAHalf:
          return Icons.Zero_OneAndAHalf;
        case IconSize.Double:
          return Icons.Zero_Double;
        default:
          // Reached for sizes without a case, with ZeroWithSize in the message.
          throw new NotSupportedException($"{MethodBase.GetCurrentMethod().Name} does not support size {iconSize}");
      }
    }
    public static System.Drawing.Image Zero_DarkModeAware
    {
      get { return lazy_Zero_DarkModeAware.Value; }
    }

    //Icon: ZoomIn
    public static System.Drawing.Image ZoomIn_Raw
    {
      // Raw form of ZoomIn.
      get { return lazy_ZoomIn_Raw.Value; }
    }

    public static System.Drawing.Image ZoomIn
    {
      get { return lazy_ZoomIn.Value; }
    }

    public static System.Drawing.Image ZoomIn_Unscaled
    {
      get { return lazy_ZoomIn_Unscaled.Value; }
    }

    public static System.Drawing.Image ZoomIn_Half
    {
      get { return lazy_ZoomIn_Half.Value; }
    }

    public static System.Drawing.Image ZoomIn_OneAndAHalf
    {
      get { return lazy_ZoomIn_OneAndAHalf.Value; }
    }

    public static System.Drawing.Image ZoomIn_Double
    {
      get { return lazy_ZoomIn_Double.Value; }
    }

    /// <summary>
    /// For example, ZoomInWithSize(IconSize.Half) returns ZoomIn_Half.
    /// </summary>
    public static System.Drawing.Image ZoomInWithSize(IconSize iconSize)
    {
      switch(iconSize)
      {
        case IconSize.Half:
          return Icons.ZoomIn_Half;
        case IconSize.Default:
          return Icons.ZoomIn;
        case IconSize.Unscaled:
          return Icons.ZoomIn_Unscaled;
        case IconSize.OneAndAHalf:
          return Icons.ZoomIn_OneAndAHalf;
        case IconSize.Double:
          return Icons.ZoomIn_Double;
        default:
          // Throws for any IconSize value not handled above.
          throw new NotSupportedException($"{MethodBase.GetCurrentMethod().Name} does not support size {iconSize}");
      }
    }
    public static System.Drawing.Image ZoomIn_DarkModeAware
    {
      get { return lazy_ZoomIn_DarkModeAware.Value; }
    }

    //Icon: ZoomOut
    public static System.Drawing.Image ZoomOut_Raw
    {
      // Raw form of ZoomOut.
      get { return lazy_ZoomOut_Raw.Value; }
    }

    public static System.Drawing.Image ZoomOut
    {
      get { return lazy_ZoomOut.Value; }
    }

    public static System.Drawing.Image ZoomOut_Unscaled
    {
      get { return lazy_ZoomOut_Unscaled.Value; }
    }

    public static System.Drawing.Image ZoomOut_Half
    {
      get { return lazy_ZoomOut_Half.Value; }
    }

    public static System.Drawing.Image ZoomOut_OneAndAHalf
    {
      get { return lazy_ZoomOut_OneAndAHalf.Value; }
    }

    public static System.Drawing.Image ZoomOut_Double
    {
      get { return lazy_ZoomOut_Double.Value; }
    }

    /// <summary>
    /// IconSize.OneAndAHalf returns ZoomOut_OneAndAHalf. The last WithSize method in this file
    /// follows the same mapping as all the others.
    /// </summary>
    public static System.Drawing.Image ZoomOutWithSize(IconSize iconSize)
    {
      switch(iconSize)
      {
        case IconSize.Half:
          return Icons.ZoomOut_Half;
        case IconSize.Default:
          return Icons.ZoomOut;
        case IconSize.Unscaled:
          return Icons.ZoomOut_Unscaled;
        case IconSize.OneAndAHalf:
          return Icons.ZoomOut_OneAndAHalf;
        case IconSize.Double:
          return Icons.ZoomOut_Double;
        default:
          // Throws with ZoomOutWithSize and the unsupported size in the message.
          throw new NotSupportedException($"{MethodBase.GetCurrentMethod().Name} does not support size {iconSize}");
      }
    }
    /// <summary>
    /// Its own property and field, apart from the sized ZoomOut set.
    /// </summary>
    public static System.Drawing.Image ZoomOut_DarkModeAware
    {
      get { return lazy_ZoomOut_DarkModeAware.Value; }
    }

    /// <summary>
    /// Loads one image by its manifest resource name. The assembly is found through
    /// typeof(EtoIcons), so resourceName must match a resource embedded in that assembly, in the
    /// full form GetManifestResourceStream expects. The Bitmap decoded from it is handed to
    /// iconConverter, and whatever the converter returns is the result.
    /// </summary>
    private static System.Drawing.Image GetResourceValue(string resourceName, Func<Image, Image> iconConverter)
    {
      // GetManifestResourceStream returns null rather than throwing when no resource has that
      // exact, case-sensitive name. That is why the null check follows.
      Stream imageStream = Assembly.GetAssembly(typeof(EtoIcons))
        .GetManifestResourceStream(resourceName);
      if (imageStream == null)
      {
        // Turning the null into an InvalidOperationException puts the resource name in the
        // message. A null stream never reaches the Bitmap constructor, where the failure would not
        // say which resource was missing.
        throw new InvalidOperationException($"Can't get resource stream for '" + resourceName + "'. Make sure its 'Build action' is set to 'Embedded Resource'.");
      }
      // The stream's image data is decoded here. A resource that exists but is not a readable
      // image passes the null check and fails at this line instead.
      Bitmap returnImage = new Bitmap(imageStream);


      // The converter is the only step between decoding and returning, so any change to the image
      // must happen inside it. A converter that returns its argument unchanged yields the decoded
      // Bitmap itself.
      return iconConverter(returnImage);
    }
    
    /// <summary>
    /// Chooses between two resource names and delegates to the single-name overload with the same
    /// converter. Both paths therefore share the same null check and error message.
    /// </summary>
    private static System.Drawing.Image GetResourceValue(string resourceNameLightMode, string resourceNameDarkMode, Func<Image, Image> iconConverter)
    {
      // The flag is read on every call, so the name chosen follows the flag's value at that
      // moment. While the flag is false, the dark name is never looked up, so a dark resource that
      // does not exist only fails once the flag is true.
      if (!isDarkModeEnabled) return GetResourceValue(resourceNameLightMode, iconConverter);
      return GetResourceValue(resourceNameDarkMode, iconConverter);
    }
  }
}
