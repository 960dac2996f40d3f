/*
 * Modal dialog that builds one microflow expression from a typed constant, a variable (optionally
 * narrowed to one of its attributes) or a runtime token, filtered by an ExpressionWizardConfig.
 * The constructor stores the context and config, InitForm fills the lists according to the
 * expected type, and UpdateForm enables and shows the controls that belong to the checked radio
 * button. Radio changes re-run UpdateForm, and picking a variable refills the attribute list. On
 * OK the matching Process method writes the expression field and returns true to keep the dialog
 * open after an error; otherwise the dialog closes with OK and Expression exposes the result.
 */
using System;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Expressions
{
    public class ExpressionWizardForm : ModelerForm
    {
        /// <summary>
        /// Used to resolve identifiers to model elements, to list the available variables and to
        /// type-check a constant.
        /// </summary>
        private readonly IMicroflowExpressionContext context;
        /// <summary>
        /// Written by the Process methods and read through Expression once the dialog has closed.
        /// </summary>
        private MicroflowExpression expression;

        private readonly ExpressionWizardConfig expressionWizardConfig;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.ComboBox cmbConstant;
        private System.Windows.Forms.RadioButton rbnToken;
        private System.Windows.Forms.ComboBox cmbTokens;
        private System.Windows.Forms.ComboBox cmbInput;
        private System.Windows.Forms.RadioButton rbnInput;
        private System.Windows.Forms.RadioButton rbnConstant;
        private System.Windows.Forms.ComboBox cmbAttribute;
        private System.Windows.Forms.TextBox txtConstant;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblMember;
        private System.Windows.Forms.DateTimePicker tpStart;
        private System.Windows.Forms.DateTimePicker dpStart;

        /// <summary>
        /// Only builds the controls; no context or config is set and InitForm is not run.
        /// </summary>
        public ExpressionWizardForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wraps the expected type in a default config, so constants and tokens are allowed and the
        /// other flags are off.
        /// </summary>
        public ExpressionWizardForm(IMicroflowExpressionContext context, DataType expectedType)
            : this (context, new ExpressionWizardConfig(expectedType))
        {
        }

        public ExpressionWizardForm(IMicroflowExpressionContext context, ExpressionWizardConfig expressionWizardConfig) 
        {
            InitializeComponent();

            this.context = context;
            // The config must be stored before the radio change below, because that change raises
            // CheckedChanged and UpdateForm reads the config.
            this.expressionWizardConfig = expressionWizardConfig;

            if (!expressionWizardConfig.AllowConstantsAndTokens)
            {
                // The designer checks Constant; when constants and tokens are barred, Variable is
                // checked here, and InitForm then disables the other two buttons.
                rbnInput.Checked = true;
            }

            // All constant editors start hidden; InitForm and UpdateForm show only the one that
            // fits the expected type.
            tpStart.Visible = false;
            dpStart.Visible = false;
            txtConstant.Visible = false;

            InitForm();
        }

        /// <summary>
        /// Refills the attribute list for the chosen variable. Only an Object-typed variable whose
        /// entity resolves gets entries, and only attributes whose type equals the expected type,
        /// or any enumeration attribute when AllowAnyEnum is set. Example: expected Integer and an
        /// entity with one Integer and one String attribute gives a single entry.
        /// </summary>
        private void UpdateAttributeComboBox(Variable inputVariable)
        {
            cmbAttribute.Items.Clear();
            if (inputVariable == null)
            {
                // On null the list is cleared but its enabled state is left unchanged.
                return;
            }

            //check whether the input is an entity type
            if (inputVariable.DataType.Kind != DataTypeKind.Object || inputVariable.DataType.EntityId == null)
            {
                cmbAttribute.Enabled = false;
                return;
            }

            //find entity
            DomainModels.IEntity entity = IdentifierUtil.Resolve<DomainModels.IEntity>(inputVariable.DataType.EntityId, context);
            if (entity == null)
            {
                cmbAttribute.Enabled = false;
                return;
            }


            //add all attributesto the combo box with the desired type
            foreach (DomainModels.IAttr attribute in entity.GetAttributes(true, true, false))
            {
                DataType type = DataType.FromAttribute(attribute);
                if (type.Equals(expressionWizardConfig.ExpectedType)
                    || expressionWizardConfig.AllowAnyEnum && type.IsEnumeration)
                {
                    cmbAttribute.Items.Add(attribute.Identifier);
                }
            }

            // An empty list stays disabled, which ProcessInput reads as "use the variable itself".
            cmbAttribute.Enabled = cmbAttribute.Items.Count > 0;
        }

        private void CheckedChanged(object sender, EventArgs e)
        {
            UpdateForm();
        }

        /// <summary>
        /// Mirrors the checked radio button onto the controls. In constant mode the editor is
        /// chosen from the expected type: the combo box for Boolean and Enumeration, the date and
        /// time pickers for DateTime, and the text box otherwise. ProcessConstant later picks its
        /// branch by which editor is visible, so the two must stay in step.
        /// </summary>
        private void UpdateForm()
        {
            if (rbnConstant.Checked)
            {
                txtConstant.Enabled = true;
                cmbConstant.Enabled = true;
                dpStart.Enabled = true;
                tpStart.Enabled = true;
                if (expressionWizardConfig.ExpectedType.Kind == DataTypeKind.Boolean ||
                    expressionWizardConfig.ExpectedType.Kind == DataTypeKind.Enumeration)
                {
                    txtConstant.Visible = false;
                    cmbConstant.Visible = true;
                    tpStart.Visible = false;
                    dpStart.Visible = false;
                }
                else if (expressionWizardConfig.ExpectedType.Kind == DataTypeKind.DateTime)
                {
                    txtConstant.Visible = false;
                    cmbConstant.Visible = false;
                    tpStart.Visible = true;
                    dpStart.Visible = true;
                }
                else
                {
                    txtConstant.Visible = true;
                    cmbConstant.Visible = false;
                    tpStart.Visible = false;
                    dpStart.Visible = false;
                }

                cmbTokens.Enabled = false;
                cmbInput.Enabled = false;
                cmbAttribute.Enabled = false;
            }
            else if (rbnInput.Checked)
            {
                txtConstant.Enabled = false;
                cmbConstant.Enabled = false;
                tpStart.Enabled = false;
                dpStart.Enabled = false;

                cmbTokens.Enabled = false;
                cmbInput.Enabled = true;
                // Stays disabled when the chosen variable offered no matching attribute.
                cmbAttribute.Enabled = cmbAttribute.Items.Count > 0;
            }
            else if (rbnToken.Checked)
            {
                txtConstant.Enabled = false;
                cmbConstant.Enabled = false;
                tpStart.Enabled = false;
                dpStart.Enabled = false;

                cmbTokens.Enabled = true;
                cmbInput.Enabled = false;
                cmbAttribute.Enabled = false;
            }
        }

        /// <summary>
        /// Runs once from the constructor; it ends with UpdateForm so the enabled states match
        /// whichever button is checked.
        /// </summary>
        private void InitForm()
        {
           lblMember.Text = "Attribute";
            

            //constants combo field
            if (expressionWizardConfig.AllowConstantsAndTokens)
            {
                if (expressionWizardConfig.ExpectedType.Kind == DataTypeKind.Boolean)
                {
                    txtConstant.Visible = false;
                    cmbConstant.Visible = true;
                    dpStart.Visible = false;
                    tpStart.Visible = false;

                    // Added in this order, so index 0 makes false the default.
                    cmbConstant.Items.Add(false);
                    cmbConstant.Items.Add(true);
                    cmbConstant.SelectedIndex = 0;
                }
                else if (expressionWizardConfig.ExpectedType.Kind == DataTypeKind.Enumeration)
                {
                    txtConstant.Visible = false;
                    cmbConstant.Visible = true;
                    dpStart.Visible = false;
                    tpStart.Visible = false;

                    // No tokens are added for enumerations, so the Token choice is disabled.
                    rbnToken.Enabled = false;

                    // When the enumeration does not resolve, the combo box stays empty and OK
                    // reports that a value must be selected.
                    var enumeration = IdentifierUtil.Resolve<Enumerations.IEnumeration>(expressionWizardConfig.ExpectedType.EnumerationId, context);
                    if (enumeration != null)
                    {
                        foreach (Enumerations.IEnumerationValue enumValue in enumeration.Values)
                        {
                            cmbConstant.Items.Add(enumValue);
                        }
                        if (cmbConstant.Items.Count > 0)
                        {
                            cmbConstant.SelectedIndex = 0;
                        }
                    }
                }
                else if (expressionWizardConfig.ExpectedType.Kind == DataTypeKind.Object
                         || expressionWizardConfig.ExpectedType.Kind == DataTypeKind.List)
                {
                    // Objects and lists have no constant form, so Token is preselected and
                    // Constant disabled. The single token is added only when the expected entity
                    // and the system user entity resolve to objects that compare equal with ==.
                    rbnToken.Checked = true;
                    rbnConstant.Enabled = false;

                    if (IdentifierUtil.Resolve<DomainModels.IEntity>(expressionWizardConfig.ExpectedType.EntityId, context) 
                        == IdentifierUtil.Resolve<DomainModels.IEntity>(Projects.SystemModule.UserId, context))
                    {
                        cmbTokens.Items.Add("CurrentUser");
                    }
                }
                else if (expressionWizardConfig.ExpectedType.Kind == DataTypeKind.DateTime)
                {
                    txtConstant.Visible = false;
                    cmbConstant.Visible = false;
                    dpStart.Visible = true;
                    tpStart.Visible = true;

                    // The current-date-time token comes first, followed by every begin/end token.
                    cmbTokens.Items.Add(RuntimeTokens.CURRENT_DATE_TIME_TOKEN);

                    foreach (var beginEndToken in RuntimeTokens.GetBeginEndTokens())
                    {
                        cmbTokens.Items.Add(beginEndToken);
                    }

                    // Both pickers start at the current local time.
                    dpStart.Value = DateTime.Now;
                    tpStart.Value = DateTime.Now;
                }
            }
            else
            {
                // Only Variable stays usable; the constructor has already checked it.
                rbnConstant.Enabled = false;
                rbnToken.Enabled = false;
            }

            //the variables
            foreach (Variable variable in MicroflowExpressionContextUtil.GetVariables(context))
            {
                DataType variableType = variable.DataType;
                //Checked if the type is equal
                if (!variableType.CanBeUsedAs(context, expressionWizardConfig.ExpectedType)
                    //check whether it is a attribute from an entity
                    && !(expressionWizardConfig.AllowListType
                         && variableType.CanBeUsedAs(context,
                                                     DataType.List(expressionWizardConfig.ExpectedType.EntityId)))
                    //check whether it is a primitive
                    && !(expressionWizardConfig.ExpectedType.IsPrimitive && variableType.Kind == DataTypeKind.Object)
                    && !((variableType.IsEnumeration && expressionWizardConfig.AllowAnyEnum)))
                {
                    continue;
                }

                cmbInput.Items.Add(variable);
            }

            UpdateForm();
        }

        private void cmbInput_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateAttributeComboBox(cmbInput.SelectedItem as Variable);
        }

        /// <summary>
        /// A true result from a Process method means an error was shown, so the early return keeps
        /// the dialog open; when no button is checked the dialog closes with OK and expression
        /// unchanged.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            //check which radio button is checked
            if (rbnConstant.Checked)
            {
                if (ProcessConstant())
                {
                    return;
                }
            }
            else if (rbnInput.Checked)
            {
                if (ProcessInput())
                {
                    return;
                }
            }
            else if (rbnToken.Checked)
            {
                if (ProcessToken())
                {
                    return;
                }
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Returns true only after showing an error; the branch is picked by which constant editor
        /// is visible.
        /// </summary>
        private bool ProcessConstant()
        {
            if (txtConstant.Visible)
            {
                //then just check if good,
                //its impossible to check for example a invalid datetime.

                string txtValue = txtConstant.Text;
                if (expressionWizardConfig.ExpectedType.Kind == DataTypeKind.String)
                {
                    // Only String constants are quoted, with inner apostrophes doubled: O'Brien
                    // becomes 'O''Brien'; other types pass the text through unchanged.
                    txtValue = "'" + txtValue.Replace("'", "''") + "'";
                }

                expression = MicroflowExpression.FromString(txtValue);

                // Only text box constants are checked, first for a null parse and then for type.
                if (CheckNull())
                {
                    return true;
                }

                if (CheckInvalidType())
                {
                    return true;
                }
            }
            else if (cmbConstant.Visible)
            {
                if (cmbConstant.SelectedItem == null)
                {
                    Dialogs.Error("Please select a value first.");
                    return true;
                }

                if (cmbConstant.SelectedItem is bool)
                {
                    // bool.ToString gives "True" or "False"; lowercasing yields true or false.
                    expression = MicroflowExpression.FromString(cmbConstant.SelectedItem.ToString().ToLowerInvariant());
                }
                else if (cmbConstant.SelectedItem is Enumerations.IEnumerationValue)
                {
                    Enumerations.EnumerationValue ev = (Enumerations.EnumerationValue) cmbConstant.SelectedItem;
                    // Joins the enumeration's identifier and the value name with a dot.
                    string valueString = ev.Container.Identifier + "." + ev.Name;
                    expression = MicroflowExpression.FromString(valueString);
                }
            }
            else if (dpStart.Visible && tpStart.Visible)
            {
                DateTime minDate = dpStart.Value;
                DateTime minTime = tpStart.Value;

                // Date parts come from the date picker and time parts from the time picker;
                // seconds are kept and milliseconds dropped.
                string valueString = string.Format(
                    "dateTime({0}, {1}, {2}, {3}, {4}, {5})",
                    minDate.Year,
                    minDate.Month,
                    minDate.Day,
                    minTime.Hour,
                    minTime.Minute,
                    minTime.Second);

                expression = MicroflowExpression.FromString(valueString);
            }

            return false;
        }

        /// <summary>
        /// Returns true after an error; otherwise the result is $Name, or $Name/Attribute when the
        /// attribute list is enabled, e.g. variable Order with attribute Total gives $Order/Total.
        /// </summary>
        private bool ProcessInput()
        {
            if (cmbInput.SelectedItem == null)
            {
                Dialogs.Error("Please select an input first.");
                return true;
            }

            if (cmbAttribute.Enabled && cmbAttribute.SelectedItem == null)
            {
                Dialogs.Error("Please select an attribute first.");
                return true;
            }

            string valueString = "$" + ((Variable)cmbInput.SelectedItem).Name;
            if (cmbAttribute.Enabled)
            {
                // Attribute entries are the identifiers added in UpdateAttributeComboBox.
                valueString += "/" + ((DomainModels.AttributeIdentifier) cmbAttribute.SelectedItem).Name;
            }

            expression = MicroflowExpression.FromString(valueString);

            return false;
        }

        private bool ProcessToken()
        {
            if (cmbTokens.SelectedItem == null)
            {
                Dialogs.Error("Please select a token first.");
                return true;
            }

            // The token's string form is wrapped in [% and %], so CurrentUser becomes
            // [%CurrentUser%].
            string valueString = "[%" + cmbTokens.SelectedItem + "%]";
            expression = MicroflowExpression.FromString(valueString);
            return false;
        }

        /// <summary>
        /// Works out the type the expression evaluates to in the context and shows both types when
        /// it cannot be used as the expected type.
        /// </summary>
        private bool CheckInvalidType() 
        {
            //check if the compiled type equals the expexted type
            DataType currentType = expression.GetExpressionType(context);
            if (!currentType.CanBeUsedAs(context, expressionWizardConfig.ExpectedType))
            {
                Dialogs.Error(
                    string.Format(
                        "The specified value is of type {0}, but should be of type {1}.",
                        currentType,
                        expressionWizardConfig.ExpectedType));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reports an error when parsing gave no expression, so the type check never runs on null.
        /// </summary>
        private bool CheckNull()
        {
            if (expression == null)
            {
                Dialogs.Error("No valid expression specified.");
                return true;
            }

            return false;
        }

        /// <summary>
        /// Meaningful to the caller once ShowDialog has returned OK.
        /// </summary>
        public MicroflowExpression Expression
        {
            get { return expression; }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container exists only if the designer created components that need it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.cmbConstant = new System.Windows.Forms.ComboBox();
            this.rbnToken = new System.Windows.Forms.RadioButton();
            this.cmbTokens = new System.Windows.Forms.ComboBox();
            this.cmbInput = new System.Windows.Forms.ComboBox();
            this.rbnInput = new System.Windows.Forms.RadioButton();
            this.rbnConstant = new System.Windows.Forms.RadioButton();
            this.cmbAttribute = new System.Windows.Forms.ComboBox();
            this.txtConstant = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tpStart = new System.Windows.Forms.DateTimePicker();
            this.lblMember = new System.Windows.Forms.Label();
            this.dpStart = new System.Windows.Forms.DateTimePicker();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(303, 155);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(222, 155);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // cmbConstant
            // 
            this.cmbConstant.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbConstant.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbConstant.FormattingEnabled = true;
            this.cmbConstant.Location = new System.Drawing.Point(105, 23);
            this.cmbConstant.Name = "cmbConstant";
            this.cmbConstant.Size = new System.Drawing.Size(254, 21);
            this.cmbConstant.TabIndex = 1;
            // 
            // rbnToken
            // 
            this.rbnToken.AutoSize = true;
            this.rbnToken.Location = new System.Drawing.Point(17, 50);
            this.rbnToken.Name = "rbnToken";
            this.rbnToken.Size = new System.Drawing.Size(56, 17);
            this.rbnToken.TabIndex = 3;
            this.rbnToken.Text = "Token";
            this.rbnToken.UseVisualStyleBackColor = true;
            this.rbnToken.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // cmbTokens
            // 
            this.cmbTokens.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbTokens.DisplayMember = "Name";
            this.cmbTokens.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTokens.FormattingEnabled = true;
            this.cmbTokens.Location = new System.Drawing.Point(105, 50);
            this.cmbTokens.Name = "cmbTokens";
            this.cmbTokens.Size = new System.Drawing.Size(254, 21);
            this.cmbTokens.TabIndex = 4;
            // 
            // cmbInput
            // 
            this.cmbInput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbInput.DisplayMember = "DisplayMember";
            this.cmbInput.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbInput.FormattingEnabled = true;
            this.cmbInput.Location = new System.Drawing.Point(105, 76);
            this.cmbInput.Name = "cmbInput";
            this.cmbInput.Size = new System.Drawing.Size(254, 21);
            this.cmbInput.TabIndex = 6;
            this.cmbInput.SelectedIndexChanged += new System.EventHandler(this.cmbInput_SelectedIndexChanged);
            // 
            // rbnInput
            // 
            this.rbnInput.AutoSize = true;
            this.rbnInput.Location = new System.Drawing.Point(17, 77);
            this.rbnInput.Name = "rbnInput";
            this.rbnInput.Size = new System.Drawing.Size(63, 17);
            this.rbnInput.TabIndex = 5;
            this.rbnInput.Text = "Variable";
            this.rbnInput.UseVisualStyleBackColor = true;
            this.rbnInput.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // rbnConstant
            // 
            this.rbnConstant.AutoSize = true;
            this.rbnConstant.Checked = true;
            this.rbnConstant.Location = new System.Drawing.Point(17, 24);
            this.rbnConstant.Name = "rbnConstant";
            this.rbnConstant.Size = new System.Drawing.Size(67, 17);
            this.rbnConstant.TabIndex = 0;
            this.rbnConstant.TabStop = true;
            this.rbnConstant.Text = "Constant";
            this.rbnConstant.UseVisualStyleBackColor = true;
            this.rbnConstant.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // cmbAttribute
            // 
            this.cmbAttribute.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbAttribute.DisplayMember = "Name";
            this.cmbAttribute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAttribute.FormattingEnabled = true;
            this.cmbAttribute.Location = new System.Drawing.Point(105, 103);
            this.cmbAttribute.Name = "cmbAttribute";
            this.cmbAttribute.Size = new System.Drawing.Size(254, 21);
            this.cmbAttribute.TabIndex = 8;
            // 
            // txtConstant
            // 
            this.txtConstant.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtConstant.Location = new System.Drawing.Point(105, 23);
            this.txtConstant.Name = "txtConstant";
            this.txtConstant.Size = new System.Drawing.Size(254, 20);
            this.txtConstant.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.tpStart);
            this.groupBox1.Controls.Add(this.lblMember);
            this.groupBox1.Controls.Add(this.dpStart);
            this.groupBox1.Controls.Add(this.cmbConstant);
            this.groupBox1.Controls.Add(this.txtConstant);
            this.groupBox1.Controls.Add(this.rbnToken);
            this.groupBox1.Controls.Add(this.cmbAttribute);
            this.groupBox1.Controls.Add(this.cmbTokens);
            this.groupBox1.Controls.Add(this.rbnConstant);
            this.groupBox1.Controls.Add(this.cmbInput);
            this.groupBox1.Controls.Add(this.rbnInput);
            this.groupBox1.Location = new System.Drawing.Point(5, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(373, 144);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Value";
            // 
            // tpStart
            // 
            this.tpStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tpStart.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.tpStart.Location = new System.Drawing.Point(237, 24);
            this.tpStart.Name = "tpStart";
            this.tpStart.ShowUpDown = true;
            this.tpStart.Size = new System.Drawing.Size(122, 20);
            this.tpStart.TabIndex = 2;
            // 
            // lblMember
            // 
            this.lblMember.AutoSize = true;
            this.lblMember.Location = new System.Drawing.Point(34, 106);
            this.lblMember.Name = "lblMember";
            this.lblMember.Size = new System.Drawing.Size(46, 13);
            this.lblMember.TabIndex = 7;
            this.lblMember.Text = "Attribute";
            // 
            // dpStart
            // 
            this.dpStart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dpStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dpStart.Location = new System.Drawing.Point(105, 24);
            this.dpStart.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dpStart.Name = "dpStart";
            this.dpStart.Size = new System.Drawing.Size(126, 20);
            this.dpStart.TabIndex = 1;
            // 
            // ExpressionWizardForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(382, 182);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Name = "ExpressionWizardForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Expression value";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
