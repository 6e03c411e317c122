/*
 * Runs a WinForms window that sends a WHOIS query through the hosted ActiveX control and shows the
 * reply line by line, together with a return code. On load, the server combo box is filled with an
 * automatic entry, the control's default server and the server names from the control's domain
 * list. Start sends the query, disables itself and starts a timer. The control's completion event
 * only copies the reply, server name and status into fields and raises a flag. Each timer tick
 * checks that flag; once it is set, the tick fills the list, shows the status text, re-enables
 * Start and stops the timer.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AxWelriVan;

namespace WhoIsDemo
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private AxWelriVan.AxDormeZa axDormeZa;
		internal System.Windows.Forms.Label RetCodeTxt;
		internal System.Windows.Forms.Label RetCodeLbl;
		internal System.Windows.Forms.Label RepliedServerTxt;
		internal System.Windows.Forms.Label RepliedServerLbl;
		internal System.Windows.Forms.Label Label3;
		internal System.Windows.Forms.Label Label2;
		internal System.Windows.Forms.ComboBox Combo_Server;
		internal System.Windows.Forms.Label Label1;
		internal System.Windows.Forms.TextBox QueryTxt;
		internal System.Windows.Forms.Button buttonStop;
		internal System.Windows.Forms.Button buttonStart;
		private System.Windows.Forms.ListBox listResults;
		private System.Windows.Forms.Timer timer;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set by the completion event and cleared by timer_Tick after the reply is shown, so the
		/// form is updated on a tick rather than inside the event.
		/// </summary>
		bool	m_bCompleted;
		string  m_strReplyMessage;
		long	m_lStatus;
		string	m_strWhoIsServerName;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.RetCodeTxt = new System.Windows.Forms.Label();
			this.RetCodeLbl = new System.Windows.Forms.Label();
			this.RepliedServerTxt = new System.Windows.Forms.Label();
			this.RepliedServerLbl = new System.Windows.Forms.Label();
			this.Label3 = new System.Windows.Forms.Label();
			this.Label2 = new System.Windows.Forms.Label();
			this.Combo_Server = new System.Windows.Forms.ComboBox();
			this.Label1 = new System.Windows.Forms.Label();
			this.QueryTxt = new System.Windows.Forms.TextBox();
			this.buttonStop = new System.Windows.Forms.Button();
			this.buttonStart = new System.Windows.Forms.Button();
			this.axDormeZa = new AxWelriVan.AxDormeZa();
			this.listResults = new System.Windows.Forms.ListBox();
			this.timer = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.axDormeZa)).BeginInit();
			this.SuspendLayout();
			// 
			// RetCodeTxt
			// 
			this.RetCodeTxt.Location = new System.Drawing.Point(352, 312);
			this.RetCodeTxt.Name = "RetCodeTxt";
			this.RetCodeTxt.Size = new System.Drawing.Size(184, 16);
			this.RetCodeTxt.TabIndex = 35;
			this.RetCodeTxt.Text = "0";
			this.RetCodeTxt.Visible = false;
			// 
			// RetCodeLbl
			// 
			this.RetCodeLbl.Location = new System.Drawing.Point(280, 312);
			this.RetCodeLbl.Name = "RetCodeLbl";
			this.RetCodeLbl.Size = new System.Drawing.Size(72, 16);
			this.RetCodeLbl.TabIndex = 34;
			this.RetCodeLbl.Text = "Return Code:";
			this.RetCodeLbl.Visible = false;
			// 
			// RepliedServerTxt
			// 
			this.RepliedServerTxt.Location = new System.Drawing.Point(112, 312);
			this.RepliedServerTxt.Name = "RepliedServerTxt";
			this.RepliedServerTxt.Size = new System.Drawing.Size(168, 16);
			this.RepliedServerTxt.TabIndex = 33;
			this.RepliedServerTxt.Visible = false;
			// 
			// RepliedServerLbl
			// 
			this.RepliedServerLbl.Location = new System.Drawing.Point(16, 312);
			this.RepliedServerLbl.Name = "RepliedServerLbl";
			this.RepliedServerLbl.Size = new System.Drawing.Size(96, 16);
			this.RepliedServerLbl.TabIndex = 32;
			this.RepliedServerLbl.Text = "Replied Server:";
			this.RepliedServerLbl.Visible = false;
			// 
			// Label3
			// 
			this.Label3.Location = new System.Drawing.Point(8, 72);
			this.Label3.Name = "Label3";
			this.Label3.Size = new System.Drawing.Size(48, 16);
			this.Label3.TabIndex = 31;
			this.Label3.Text = "Reply:";
			// 
			// Label2
			// 
			this.Label2.Location = new System.Drawing.Point(264, 8);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(168, 16);
			this.Label2.TabIndex = 29;
			this.Label2.Text = "WHOIS Server:";
			// 
			// Combo_Server
			// 
			this.Combo_Server.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combo_Server.Location = new System.Drawing.Point(264, 24);
			this.Combo_Server.Name = "Combo_Server";
			this.Combo_Server.Size = new System.Drawing.Size(176, 21);
			this.Combo_Server.TabIndex = 28;
			// 
			// Label1
			// 
			this.Label1.Location = new System.Drawing.Point(8, 8);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(232, 16);
			this.Label1.TabIndex = 27;
			this.Label1.Text = "Address (IP address, Host name, or Domain)";
			// 
			// QueryTxt
			// 
			this.QueryTxt.Location = new System.Drawing.Point(8, 24);
			this.QueryTxt.Name = "QueryTxt";
			this.QueryTxt.Size = new System.Drawing.Size(224, 20);
			this.QueryTxt.TabIndex = 26;
			this.QueryTxt.Text = "www.ibm.com";
			// 
			// buttonStop
			// 
			this.buttonStop.Location = new System.Drawing.Point(472, 56);
			this.buttonStop.Name = "buttonStop";
			this.buttonStop.Size = new System.Drawing.Size(75, 23);
			this.buttonStop.TabIndex = 25;
			this.buttonStop.Text = "Stop";
			this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
			// 
			// buttonStart
			// 
			this.buttonStart.Location = new System.Drawing.Point(472, 24);
			this.buttonStart.Name = "buttonStart";
			this.buttonStart.Size = new System.Drawing.Size(75, 23);
			this.buttonStart.TabIndex = 24;
			this.buttonStart.Text = "Start";
			this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
			// 
			// axDormeZa
			// 
			this.axDormeZa.Enabled = true;
			this.axDormeZa.Location = new System.Drawing.Point(432, 48);
			this.axDormeZa.Name = "axDormeZa";
			this.axDormeZa.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axDormeZa.OcxState")));
			this.axDormeZa.Size = new System.Drawing.Size(32, 32);
			this.axDormeZa.TabIndex = 36;
			this.axDormeZa.WhoIsQueryCompleted += new AxWelriVan._DDormeZaEvents_WhoIsQueryCompletedEventHandler(this.axDormeZa_WhoIsQueryCompleted);
			// 
			// listResults
			// 
			this.listResults.Location = new System.Drawing.Point(8, 88);
			this.listResults.Name = "listResults";
			this.listResults.Size = new System.Drawing.Size(536, 212);
			this.listResults.TabIndex = 37;
			// 
			// timer
			// 
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// Form1
			// 
			this.AcceptButton = this.buttonStart;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(560, 334);
			this.Controls.Add(this.listResults);
			this.Controls.Add(this.axDormeZa);
			this.Controls.Add(this.RetCodeTxt);
			this.Controls.Add(this.RetCodeLbl);
			this.Controls.Add(this.RepliedServerTxt);
			this.Controls.Add(this.RepliedServerLbl);
			this.Controls.Add(this.Label3);
			this.Controls.Add(this.Label2);
			this.Controls.Add(this.Combo_Server);
			this.Controls.Add(this.Label1);
			this.Controls.Add(this.QueryTxt);
			this.Controls.Add(this.buttonStop);
			this.Controls.Add(this.buttonStart);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Form1";
			this.Text = "WHOIS Demo";
			this.Load += new System.EventHandler(this.Form1_Load);
			((System.ComponentModel.ISupportInitialize)(this.axDormeZa)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		//WHOIS CONTROLS
		private void Form1_Load(object sender, System.EventArgs e)
		{	
			// Fill Initial Values			
			Combo_Server.Items.Add("<Auto>");
			// Index 1 holds the control's default server, while index 0, "<Auto>", is the one
			// selected after the fill below.
			Combo_Server.Items.Add(axDormeZa.optDefWhoIsServer);
			// Get Domain List
			this.FillServerList("");
			Combo_Server.SelectedIndex = 0;
	
			buttonStart.Enabled = true;
			buttonStop.Enabled = false;
		}
		private void buttonStart_Click(object sender, System.EventArgs e)
		{
			//Empty text box
			listResults.Items.Clear();
			RepliedServerLbl.Visible = false;
			RepliedServerTxt.Visible = false;
			RepliedServerTxt.Text = "";
			//Start WHOIS
			axDormeZa.WhoIsSendRequest(Combo_Server.SelectedItem.ToString(), QueryTxt.Text);

			// The request call returns before the reply arrives, so Start stays disabled until
			// timer_Tick sees the completion flag. The selected item's text, including the literal
			// "<Auto>", is what gets passed as the server.
			buttonStart.Enabled = false;
			buttonStop.Enabled = true;	
			// No Interval is set, so the WinForms timer ticks at its default of 100 ms.
			timer.Start();
		}

		private void axDormeZa_WhoIsQueryCompleted(object sender, AxWelriVan._DDormeZaEvents_WhoIsQueryCompletedEvent e)
		{
			m_strReplyMessage = e.bstrReplyMessage;
			m_strWhoIsServerName = e.bstrWhoIsServerName;
			m_lStatus = e.lStatus;
			m_bCompleted = true;
		}

		private void buttonStop_Click(object sender, System.EventArgs e)
		{
			// Only asks the control to reset; the buttons and timer are restored by timer_Tick
			// once the completion flag is set.
			axDormeZa.WhoIsReset();
		}

		private void timer_Tick(object sender, System.EventArgs e)
		{
			if(m_bCompleted){

				string strStatus = "";

				// On a nonzero status the reply is not added, so the list stays empty because
				// Start cleared it.
				if(m_lStatus == 0)
				{					
					string[]  Results;
					long LB;
					long i;
					// Splitting on '\n' alone keeps any '\r' at line ends, and a trailing newline
					// adds a final empty item: "a\nb\n" gives "a", "b" and "".
					Results = m_strReplyMessage.Split('\n');
			
					LB=Results.GetLongLength(0);
					for (i=0;i!=LB; i++)
					{
						listResults.Items.Add(Results.GetValue(i));
					}	
					
					// Only set on status 0; Start cleared it, so on any other status it shows no
					// server.
					RepliedServerTxt.Text = m_strWhoIsServerName;
				}
			
				//Get the reason of the error
				GetStatusString(m_lStatus, ref strStatus);
				// For example, status 0 shows "0 (Success)", and a code with no case below shows
				// "(Unknown Error)" after the number.
				RetCodeTxt.Text = m_lStatus + " (" + strStatus + ")";
	
				RetCodeLbl.Visible = true;
				RetCodeTxt.Visible = true;
				RepliedServerLbl.Visible = true;
				RepliedServerTxt.Visible = true;
				buttonStart.Enabled = true;
				buttonStop.Enabled = false;

				// Clearing the flag and stopping the timer keeps the same reply from being
				// appended again on later ticks.
				m_bCompleted = false;
				timer.Stop();
			}	
				
		}
		/// <summary>
		/// Walks the control's domain list, starting with previous-sibling index -1 and raising it
		/// by one after each successful call, until the control returns nonzero. A name already in
		/// the combo box, for example one equal to the default server, is not added again.
		/// </summary>
		private void FillServerList(string strParentLeafInfo)
		{
			short	nPrevSiblingIndex = -1;
			bool	bLoop = true;
			string strServerName = "";
			int nRet = 0;

			while(bLoop){
				DomainListGetDomainInfo(nPrevSiblingIndex, strParentLeafInfo, ref strServerName, ref nRet);
				if(nRet == 0)
				{
					//Add new domain
					if(!Combo_Server.Items.Contains(strServerName))
						Combo_Server.Items.Add(strServerName);

					nPrevSiblingIndex ++;
				}
				else
				{
					bLoop = false;
				}

			}
		}
		/// <summary>
		/// Keeps only the server name from the control's lookup and discards the parent-leaf and
		/// child info. strServerName is left unchanged when nRet is nonzero.
		/// </summary>
		private	void DomainListGetDomainInfo(short nPrevSiblingIndex,string strParentLeafInfo ,ref string strServerName, ref int nRet)
		{
			string strNewParentLeafInfo ="";
			string strNewChildInfo ="";
			string strNewServerName = "";

			nRet = axDormeZa.DomainListGetDomainInfo(	nPrevSiblingIndex, 
														strParentLeafInfo,
														ref strNewParentLeafInfo,
														ref strNewChildInfo,
														ref strNewServerName);
			if(nRet == 0){
				//Return the server name
				strServerName = strNewServerName;
			}
		}
		/// <summary>
		/// Maps a status code to the text shown in brackets after it; any code without a case here
		/// gives "Unknown Error".
		/// </summary>
		private void GetStatusString(long nStatus, ref string strStatus)
		{
		
			switch(nStatus)
			{
				case 0:
					strStatus = "Success";
					break;
				case 1223:
					strStatus = "The operation was canceled by the user.";
					break;
				case 1460:
					strStatus = "This operation returned because the timeout period expired.";
					break;
				case 10014:
					strStatus = "The name or the namelen parameter is not a valid part of the user \naddress space, the namelen parameter is too small, or the name \nparameter contains incorrect address format for the associated \naddress family.";
					break;
				case 10022:
					strStatus = "An invalid argument was supplied.";
					break;
				case 10046:
					strStatus = "The protocol family has not been configured into the system or no \nimplementation for it exists.";
					break;
				case 10049:
					strStatus = "The remote address is not a valid address (such as ADDR_ANY).";
					break;
				case 10050:
					strStatus = "The network subsystem has failed.";
					break;
				case 10051:
					strStatus = "The network cannot be reached from this host at this time.";
					break;
				case 10055:
					strStatus = "No buffer space is available. The socket cannot be connected.";
					break;
				case 10057:
					strStatus = "The socket is not connected.";
					break;
				case 10060:
					strStatus = "Attempt to connect timed out without establishing a connection.";
					break;
				case 10061:
					strStatus = "The attempt to connect was forcefully rejected.";
					break;
				default:
					strStatus = "Unknown Error";
					break;
			}
		}
	}
}
