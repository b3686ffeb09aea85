/*
 * Base WinForms user control for DTM ActiveX hosting. The host calls Init and later
 * PrepareToRelease, and derived classes hook in through OnInitialize and OnPrepareToRelease. Init
 * rejects a null DTM or a function call lacking the DTMFunctionCallSchema reference; otherwise it
 * stores the DTM, invoke id and function call before running OnInitialize. Release and base
 * disposal are sent synchronously through the WindowsFormsSynchronizationContext created in the
 * protected constructor.
 */
using System.Threading;
using System.Windows.Forms;
using Jigfdt.Fdt100;

namespace CydaVel.FdtActiveX
{
    public class FdtActiveXImpl : UserControl, IDtmActiveXControl
    {
        private System.ComponentModel.IContainer _components;

        #region Properties

        protected IDtm Dtm { get; private set; }

        protected string FunctionCall { get; private set; }

        protected string InvokeId { get; private set; }

        protected string ProgId { get; private set; }

        protected WindowsFormsSynchronizationContext SynchronizationContext { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Only this constructor sets ProgId and the synchronization context. The parameterless
        /// constructor is private and reached only through it.
        /// </summary>
        protected FdtActiveXImpl(string progId)
            : this()
        {
            ProgId = progId;
            SynchronizationContext = new WindowsFormsSynchronizationContext();
        }

        private FdtActiveXImpl()
        {
            InitializeComponent();
        }

        #endregion

        #region Implementation of IDtmActiveXControl

        bool IDtmActiveXControl.Init(string invokeId, string functionCall, IDtm dtm)
        {
            // On rejection the properties stay unset and OnInitialize is not called.
            if (dtm == null ||
                !functionCall.Contains("x-schema:DTMFunctionCallSchema.xml"))
            {
                return false;
            }

            Dtm = dtm;
            InvokeId = invokeId;
            FunctionCall = functionCall;

            OnInitialize();

            return true;
        }

        bool IDtmActiveXControl.PrepareToRelease()
        {
            // Send blocks until SynchronizedPrepareToRelease has run, so the DTM reference is
            // already dropped when true is returned.
            SynchronizationContext.Send(SynchronizedPrepareToRelease, null);
            return true;
        }

        #endregion

        #region virtual methods to override in derived subclasses

        protected virtual void OnInitialize()
        {
        }

        protected virtual void OnPrepareToRelease()
        {
        }

        #endregion

        #region private helper methods

        private void SynchronizedPrepareToRelease(object state)
        {
            OnPrepareToRelease();
            // Dtm is cleared after the derived hook so that OnPrepareToRelease can still use it.
            Dtm = null;
        }

        #endregion

        #region disposal support methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed on the calling thread. Only the base UserControl disposal
            // goes through the synchronization context.
            if (disposing && (_components != null))
            {
                _components.Dispose();
            }

            try
            {
                // The disposing flag travels boxed as the Send state and is unboxed in
                // InvokeBaseDispose.
                SynchronizationContext.Send(InvokeBaseDispose, disposing);
            }
            catch (System.Exception)
            {
                // ignore exception -> GUI thread probably terminated already
            }
        }

        private void InitializeComponent()
        {
            _components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        private void InvokeBaseDispose(object disposing)
        {
            base.Dispose((bool) disposing);
        }

        #endregion
    }
}
