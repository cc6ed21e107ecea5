namespace ElbeRix.ScriptStudio.Core.Expressions
{
    partial class EditExpressionForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode nodePlus = new System.Windows.Forms.TreeNode("+");
            System.Windows.Forms.TreeNode nodeMinus = new System.Windows.Forms.TreeNode("-");
            System.Windows.Forms.TreeNode nodeMultiply = new System.Windows.Forms.TreeNode("*");
            System.Windows.Forms.TreeNode nodeDivide = new System.Windows.Forms.TreeNode("/");
            System.Windows.Forms.TreeNode nodePower = new System.Windows.Forms.TreeNode("^  --  Power:  x ^ y");
            System.Windows.Forms.TreeNode nodeMod = new System.Windows.Forms.TreeNode("%  --  Mod:  x % y");
            System.Windows.Forms.TreeNode nodeArithmetic = new System.Windows.Forms.TreeNode("Arithmetic Operators", new System.Windows.Forms.TreeNode[] {
            nodePlus,
            nodeMinus,
            nodeMultiply,
            nodeDivide,
            nodePower,
            nodeMod});
            System.Windows.Forms.TreeNode nodeEqual = new System.Windows.Forms.TreeNode("=  --  Equal");
            System.Windows.Forms.TreeNode nodeNotEqual = new System.Windows.Forms.TreeNode("<>  --  Not Equal");
            System.Windows.Forms.TreeNode nodeLessThan = new System.Windows.Forms.TreeNode("<  --  Less Than");
            System.Windows.Forms.TreeNode nodeGreaterThan = new System.Windows.Forms.TreeNode(">  --  Greater Than");
            System.Windows.Forms.TreeNode nodeLessOrEqual = new System.Windows.Forms.TreeNode("<=  --  Less Than or Equal");
            System.Windows.Forms.TreeNode nodeGreaterOrEqual = new System.Windows.Forms.TreeNode(">=  --  Greater Than or Equal");
            System.Windows.Forms.TreeNode nodeComparison = new System.Windows.Forms.TreeNode("Comparison Operators", new System.Windows.Forms.TreeNode[] {
            nodeEqual,
            nodeNotEqual,
            nodeLessThan,
            nodeGreaterThan,
            nodeLessOrEqual,
            nodeGreaterOrEqual});
            System.Windows.Forms.TreeNode nodeAnd = new System.Windows.Forms.TreeNode("And");
            System.Windows.Forms.TreeNode nodeOr = new System.Windows.Forms.TreeNode("Or");
            System.Windows.Forms.TreeNode nodeXor = new System.Windows.Forms.TreeNode("Xor  --  Exclusive Or");
            System.Windows.Forms.TreeNode nodeNot = new System.Windows.Forms.TreeNode("Not");
            System.Windows.Forms.TreeNode nodeBoolean = new System.Windows.Forms.TreeNode("Boolean and Bitwise Operators", new System.Windows.Forms.TreeNode[] {
            nodeAnd,
            nodeOr,
            nodeXor,
            nodeNot});
            System.Windows.Forms.TreeNode nodeLeftShift = new System.Windows.Forms.TreeNode("<<  --  Left Shift");
            System.Windows.Forms.TreeNode nodeRightShift = new System.Windows.Forms.TreeNode(">>  --  Right Shift");
            System.Windows.Forms.TreeNode nodeShift = new System.Windows.Forms.TreeNode("Shift Operators", new System.Windows.Forms.TreeNode[] {
            nodeLeftShift,
            nodeRightShift});
            System.Windows.Forms.TreeNode nodeConcatPlus = new System.Windows.Forms.TreeNode("+");
            System.Windows.Forms.TreeNode nodeConcatenation = new System.Windows.Forms.TreeNode("Concatenation", new System.Windows.Forms.TreeNode[] {
            nodeConcatPlus});
            System.Windows.Forms.TreeNode nodeIndexer = new System.Windows.Forms.TreeNode("[ ]  --  Example:  arr[i + 1] + 100");
            System.Windows.Forms.TreeNode nodeIndexing = new System.Windows.Forms.TreeNode("Indexing", new System.Windows.Forms.TreeNode[] {
            nodeIndexer});
            System.Windows.Forms.TreeNode nodeChar = new System.Windows.Forms.TreeNode("Char");
            System.Windows.Forms.TreeNode nodeBooleanLiteral = new System.Windows.Forms.TreeNode("Boolean");
            System.Windows.Forms.TreeNode nodeReal = new System.Windows.Forms.TreeNode("Real");
            System.Windows.Forms.TreeNode nodeIntegral = new System.Windows.Forms.TreeNode("Integral");
            System.Windows.Forms.TreeNode nodeHex = new System.Windows.Forms.TreeNode("Hex");
            System.Windows.Forms.TreeNode nodeString = new System.Windows.Forms.TreeNode("String");
            System.Windows.Forms.TreeNode nodeNull = new System.Windows.Forms.TreeNode("Null");
            System.Windows.Forms.TreeNode nodeLiterals = new System.Windows.Forms.TreeNode("Literals", new System.Windows.Forms.TreeNode[] {
            nodeChar,
            nodeBooleanLiteral,
            nodeReal,
            nodeIntegral,
            nodeHex,
            nodeString,
            nodeNull});
            System.Windows.Forms.TreeNode nodeCast = new System.Windows.Forms.TreeNode("cast(<value>, <type>)");
            System.Windows.Forms.TreeNode nodeIf = new System.Windows.Forms.TreeNode("if(<condition>, <true case>, <false case>)");
            System.Windows.Forms.TreeNode nodeFunctions = new System.Windows.Forms.TreeNode("Functions", new System.Windows.Forms.TreeNode[] {
            nodeCast,
            nodeIf});
            this.uxExpression = new System.Windows.Forms.TextBox();
            this.uxOK = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.uxExpressionResult = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.uxTree = new System.Windows.Forms.TreeView();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.uxCancel = new System.Windows.Forms.Button();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.uxVariableGrid = new ElbeRix.ScriptStudio.Core.Design.Variables();
            this.uxTitle = new System.Windows.Forms.Label();
            this.uxErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // uxExpression
            // 
            this.uxExpression.AllowDrop = true;
            this.uxExpression.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxExpression.HideSelection = false;
            this.uxErrorProvider.SetIconAlignment(this.uxExpression, System.Windows.Forms.ErrorIconAlignment.BottomLeft);
            this.uxErrorProvider.SetIconPadding(this.uxExpression, -18);
            this.uxExpression.Location = new System.Drawing.Point(3, 59);
            this.uxExpression.Multiline = true;
            this.uxExpression.Name = "uxExpression";
            this.uxExpression.Size = new System.Drawing.Size(733, 91);
            this.uxExpression.TabIndex = 0;
            this.uxExpression.DragDrop += new System.Windows.Forms.DragEventHandler(this.uxExpression_DragDrop);
            this.uxExpression.DragEnter += new System.Windows.Forms.DragEventHandler(this.uxExpression_DragEnter);
            this.uxExpression.Validating += new System.ComponentModel.CancelEventHandler(this.uxExpression_Validating);
            this.uxExpression.TextChanged += new System.EventHandler(this.uxExpression_TextChanged);
            // 
            // uxOK
            // 
            this.uxOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.uxOK.Dock = System.Windows.Forms.DockStyle.Top;
            this.uxOK.Location = new System.Drawing.Point(576, 3);
            this.uxOK.Name = "uxOK";
            this.uxOK.Size = new System.Drawing.Size(74, 23);
            this.uxOK.TabIndex = 2;
            this.uxOK.Text = "OK";
            this.uxOK.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label1.Location = new System.Drawing.Point(3, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(503, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Variables";
            // 
            // uxExpressionResult
            // 
            this.uxExpressionResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxExpressionResult.BackColor = System.Drawing.SystemColors.Control;
            this.uxExpressionResult.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.uxExpressionResult.Location = new System.Drawing.Point(3, 40);
            this.uxExpressionResult.Name = "uxExpressionResult";
            this.uxExpressionResult.Size = new System.Drawing.Size(733, 13);
            this.uxExpressionResult.TabIndex = 5;
            this.uxExpressionResult.Text = "Expression (result = \'\')";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label2.Location = new System.Drawing.Point(512, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(218, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Operators and Functions";
            // 
            // uxTree
            // 
            this.uxTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxTree.Location = new System.Drawing.Point(512, 23);
            this.uxTree.Name = "uxTree";
            nodePlus.Name = "Node1";
            nodePlus.Text = "+";
            nodeMinus.Name = "Node3";
            nodeMinus.Text = "-";
            nodeMultiply.Name = "Node4";
            nodeMultiply.Text = "*";
            nodeDivide.Name = "Node5";
            nodeDivide.Text = "/";
            nodePower.Name = "Node6";
            nodePower.Text = "^  --  Power:  x ^ y";
            nodeMod.Name = "Node8";
            nodeMod.Text = "%  --  Mod:  x % y";
            nodeArithmetic.Name = "Node0";
            nodeArithmetic.Text = "Arithmetic Operators";
            nodeEqual.Name = "Node10";
            nodeEqual.Text = "=  --  Equal";
            nodeNotEqual.Name = "Node11";
            nodeNotEqual.Text = "<>  --  Not Equal";
            nodeLessThan.Name = "Node12";
            nodeLessThan.Text = "<  --  Less Than";
            nodeGreaterThan.Name = "Node13";
            nodeGreaterThan.Text = ">  --  Greater Than";
            nodeLessOrEqual.Name = "Node14";
            nodeLessOrEqual.Text = "<=  --  Less Than or Equal";
            nodeGreaterOrEqual.Name = "Node15";
            nodeGreaterOrEqual.Text = ">=  --  Greater Than or Equal";
            nodeComparison.Name = "Node9";
            nodeComparison.Text = "Comparison Operators";
            nodeAnd.Name = "Node17";
            nodeAnd.Text = "And";
            nodeOr.Name = "Node18";
            nodeOr.Text = "Or";
            nodeXor.Name = "Node19";
            nodeXor.Text = "Xor  --  Exclusive Or";
            nodeNot.Name = "Node20";
            nodeNot.Text = "Not";
            nodeBoolean.Name = "Node16";
            nodeBoolean.Text = "Boolean and Bitwise Operators";
            nodeLeftShift.Name = "Node22";
            nodeLeftShift.Text = "<<  --  Left Shift";
            nodeRightShift.Name = "Node23";
            nodeRightShift.Text = ">>  --  Right Shift";
            nodeShift.Name = "Node21";
            nodeShift.Text = "Shift Operators";
            nodeConcatPlus.Name = "Node25";
            nodeConcatPlus.Text = "+";
            nodeConcatenation.Name = "Node24";
            nodeConcatenation.Text = "Concatenation";
            nodeIndexer.Name = "Node27";
            nodeIndexer.Text = "[ ]  --  Example:  arr[i + 1] + 100";
            nodeIndexing.Name = "Node26";
            nodeIndexing.Text = "Indexing";
            nodeChar.Name = "Node29";
            nodeChar.Text = "Char";
            nodeBooleanLiteral.Name = "Node30";
            nodeBooleanLiteral.Text = "Boolean";
            nodeReal.Name = "Node31";
            nodeReal.Text = "Real";
            nodeIntegral.Name = "Node32";
            nodeIntegral.Text = "Integral";
            nodeHex.Name = "Node33";
            nodeHex.Text = "Hex";
            nodeString.Name = "Node34";
            nodeString.Text = "String";
            nodeNull.Name = "Node35";
            nodeNull.Text = "Null";
            nodeLiterals.Name = "Node28";
            nodeLiterals.Text = "Literals";
            nodeCast.Name = "Node37";
            nodeCast.Text = "cast(<value>, <type>)";
            nodeIf.Name = "Node39";
            nodeIf.Text = "if(<condition>, <true case>, <false case>)";
            nodeFunctions.Name = "Node36";
            nodeFunctions.Text = "Functions";
            this.uxTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            nodeArithmetic,
            nodeComparison,
            nodeBoolean,
            nodeShift,
            nodeConcatenation,
            nodeIndexing,
            nodeLiterals,
            nodeFunctions});
            this.uxTree.Size = new System.Drawing.Size(218, 306);
            this.uxTree.TabIndex = 7;
            this.uxTree.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.uxTree_NodeMouseDoubleClick);
            this.uxTree.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.uxTree_ItemDrag);
            this.uxTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.uxTree_MouseDown);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.uxTitle, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.uxExpressionResult, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.uxExpression, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 19F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 22.43902F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 77.56097F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(739, 537);
            this.tableLayoutPanel1.TabIndex = 8;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel3.Controls.Add(this.uxCancel, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.uxOK, 1, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 494);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(733, 40);
            this.tableLayoutPanel3.TabIndex = 6;
            // 
            // uxCancel
            // 
            this.uxCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCancel.Dock = System.Windows.Forms.DockStyle.Top;
            this.uxCancel.Location = new System.Drawing.Point(656, 3);
            this.uxCancel.Name = "uxCancel";
            this.uxCancel.Size = new System.Drawing.Size(74, 23);
            this.uxCancel.TabIndex = 3;
            this.uxCancel.Text = "Cancel";
            this.uxCancel.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 69.57708F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.42292F));
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.label2, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.uxTree, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.uxVariableGrid, 0, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 156);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(733, 332);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // uxVariableGrid
            // 
            this.uxVariableGrid.DisableDefaultDoubleClickBehavior = false;
            this.uxVariableGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxVariableGrid.Location = new System.Drawing.Point(3, 23);
            this.uxVariableGrid.Name = "uxVariableGrid";
            this.uxVariableGrid.ReferencedDesignSurface = null;
            this.uxVariableGrid.Size = new System.Drawing.Size(503, 306);
            this.uxVariableGrid.TabIndex = 3;
            // 
            // uxTitle
            // 
            this.uxTitle.AutoSize = true;
            this.uxTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uxTitle.Location = new System.Drawing.Point(3, 5);
            this.uxTitle.Name = "uxTitle";
            this.uxTitle.Size = new System.Drawing.Size(60, 24);
            this.uxTitle.TabIndex = 7;
            this.uxTitle.Text = "label3";
            // 
            // uxErrorProvider
            // 
            this.uxErrorProvider.ContainerControl = this;
            // 
            // EditExpressionForm
            // 
            this.AcceptButton = this.uxOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.uxCancel;
            this.ClientSize = new System.Drawing.Size(739, 537);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "EditExpressionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Expression";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditExpressionForm_FormClosing);
            this.Load += new System.EventHandler(this.EditExpressionForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxErrorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TextBox uxExpression;
        private System.Windows.Forms.Button uxOK;
        private ElbeRix.ScriptStudio.Core.Design.Variables uxVariableGrid;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox uxExpressionResult;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TreeView uxTree;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Button uxCancel;
        private System.Windows.Forms.ErrorProvider uxErrorProvider;
        private System.Windows.Forms.Label uxTitle;
    }
}
