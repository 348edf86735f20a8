/*
 * Lets the user tie a program's executable to a keyboard profile, and watches Windows process
 * starts through WMI so that launching that program selects the profile. SetProfile records which
 * profile the panel edits. Showing the panel reads that profile's stored link from the shared
 * IniHelper, and OK writes it back and calls SetLinkProgram. SetLinkProgram keeps one start
 * watcher and one exit watcher per profile slot, replacing or stopping them as the link changes,
 * and DestroyLinkProgramMonitoring stops them all. When a watched process starts,
 * LinkProgramToProfile finds the profile whose stored link has the same file name and selects it
 * in MainPage's profile list on the UI thread.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Management;

namespace Claymore
{
	public partial class LinkProgram : UserControl
	{
		/// <summary>
		/// Set between left button down and up; while it is true, mouse moves reposition the
		/// control.
		/// </summary>
		private bool _isDragging;
		/// <summary>
		/// Offset of the grab point inside the control, subtracted from the mouse position so the
		/// control does not jump to put its corner under the cursor.
		/// </summary>
		private Point _mouseLocationWithinMe;

		private static LinkProgram m_instance;

		/// <summary>
		/// Creates the instance on the first call and returns that same instance afterwards.
		/// </summary>
		public static LinkProgram getInstance()
		{
			if (m_instance == null)
			{
				m_instance = new LinkProgram();
			}
			return m_instance;
		}

		private string m_strProfileName = string.Empty;
		/// <summary>
		/// Profile number in the INI numbering, which starts at 1; OK passes it minus one to
		/// SetLinkProgram. It stays -1 until SetProfile is called.
		/// </summary>
		private int m_iProfileIndex = -1;

		/// <summary>
		/// One process-start watcher per profile slot, sized from MainPage.PROFILE; an entry stays
		/// null until SetLinkProgram is first called for that slot.
		/// </summary>
		private ManagementEventWatcher[] m_wLink = new ManagementEventWatcher[MainPage.PROFILE.Length];
		private ManagementEventWatcher[] m_wUnlink = new ManagementEventWatcher[MainPage.PROFILE.Length];

		public LinkProgram()
		{
			InitializeComponent();

			IsVisibleChanged += _IsVisibleChanged;

			MouseLeftButtonDown += Control_MouseLeftButtonDown;
			MouseLeftButtonUp += Control_MouseLeftButtonUp;
			MouseMove += Control_MouseMove;
		}

		private void _IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if ((bool)e.NewValue == true)
			{
                lblProfileName.Content = m_strProfileName;

                // The IniHelper instance is shared, so its current profile index is saved,
                // switched to this panel's profile to read the Link entry, and then restored so
                // other code keeps reading its own profile.
                int iStore = IniHelper.getInstance().getProfileIndex();
				IniHelper.getInstance().setProfileIndex(m_iProfileIndex);
				tbProgramLink.Text = IniHelper.getInstance().getProfile("Profile", "Link");
				IniHelper.getInstance().setProfileIndex(iStore);
			}
		}

		private void Control_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			_isDragging = true;
			_mouseLocationWithinMe = e.GetPosition(this);

			// Capturing the mouse keeps move and release events coming even when the cursor leaves
			// the control during a fast drag.
			CaptureMouse();
		}

		private void Control_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			_isDragging = false;
			ReleaseMouseCapture();
		}

		private void Control_MouseMove(object sender, MouseEventArgs e)
		{
			if (_isDragging == true)
			{
				UIElement parent = Parent as UIElement;
				Point currentMouse = e.GetPosition(parent);

				// Example: grabbed at (10,5) within the control, with the mouse at (110,45) in the
				// parent, gives Left 100 and Top 40. These attached properties only place the
				// control when its parent is a Canvas.
				Canvas.SetLeft(this, (currentMouse.X - _mouseLocationWithinMe.X));
				Canvas.SetTop(this, (currentMouse.Y - _mouseLocationWithinMe.Y));
			}
		}

        public void SetProfile(string strProfileName, int iProfileIndex)
        {
            m_strProfileName = strProfileName;
            m_iProfileIndex = iProfileIndex;
        }

		public void DestroyLinkProgramMonitoring()
		{
			for (int i = 0; i < MainPage.PROFILE.Length; i++)
			{
				if (m_wLink[i] != null)
				{
					m_wLink[i].EventArrived -= LinkProgramToProfile;
					m_wLink[i].Stop();
				}
				if (m_wUnlink[i] != null)
				{
					m_wUnlink[i].EventArrived -= UnlinkProgramToProfile;
					m_wUnlink[i].Stop();
				}
			}
		}

		/// <summary>
		/// An empty name only unhooks and stops the slot's watchers, leaving them in the arrays.
		/// Otherwise any old pair is unhooked and stopped before a new pair is built, so one slot
		/// never fires two handlers.
		/// </summary>
		public void SetLinkProgram(int iProfileIndex, string strProcessName)
		{
			if (strProcessName.Equals(""))
			{
				if (m_wLink[iProfileIndex] != null)
				{
					m_wLink[iProfileIndex].EventArrived -= LinkProgramToProfile;
					m_wLink[iProfileIndex].Stop();
				}
				if (m_wUnlink[iProfileIndex] != null)
				{
					m_wUnlink[iProfileIndex].EventArrived -= UnlinkProgramToProfile;
					m_wUnlink[iProfileIndex].Stop();
				}

				return;
			}

			// Backslashes are doubled and single quotes escaped so the name fits inside the quoted
			// WQL string; for example a'b becomes a\'b, and the query matches processes named
			// a'b.exe.
			string strQueryName = strProcessName.Replace("\\", "\\\\").Replace("'", "\\'");
			// The one-second TimeSpan is the WITHIN polling interval, so WMI checks for new
			// process instances once a second.
			WqlEventQuery queryLink = new WqlEventQuery("__InstanceCreationEvent", new TimeSpan(0, 0, 1), "TargetInstance isa 'Win32_Process' AND TargetInstance.Name = '" + strQueryName + ".exe'");
			WqlEventQuery queryUnlink = new WqlEventQuery("__InstanceDeletionEvent", new TimeSpan(0, 0, 1), "TargetInstance isa 'Win32_Process' AND TargetInstance.Name = '" + strQueryName + ".exe'");

			if (m_wLink[iProfileIndex] != null)
			{
				m_wLink[iProfileIndex].EventArrived -= LinkProgramToProfile;
				m_wLink[iProfileIndex].Stop();
			}
			if (m_wUnlink[iProfileIndex] != null)
			{
				m_wUnlink[iProfileIndex].EventArrived -= UnlinkProgramToProfile;
				m_wUnlink[iProfileIndex].Stop();
			}

			m_wLink[iProfileIndex] = new ManagementEventWatcher(queryLink);
			m_wUnlink[iProfileIndex] = new ManagementEventWatcher(queryUnlink);

			m_wLink[iProfileIndex].EventArrived += LinkProgramToProfile;
			m_wUnlink[iProfileIndex].EventArrived += UnlinkProgramToProfile;

			m_wLink[iProfileIndex].Start();
			m_wUnlink[iProfileIndex].Start();			
		}

		private void LinkProgramToProfile(object sender, EventArrivedEventArgs e)
		{
			// While MainPage's bSync flag is set, process starts are ignored and no profile is
			// selected.
			if (MainPage.getInstance().bSync == true)
			{
				return;
			}

			ManagementBaseObject mbo = (ManagementBaseObject)e.NewEvent.Properties["TargetInstance"].Value;
			// Name is the process image name with its extension, such as foo.exe, so it is
			// compared only with the file-name part of each stored link.
			string strData = mbo.Properties["Name"].Value.ToString();

			// A separate IniHelper is used here, so switching profile indexes in this loop leaves
			// the shared instance's index alone.
			IniHelper ini = new IniHelper();
			for (int i = 0; i < MainPage.PROFILE.Length; i++)
			{
				// INI profiles are numbered from 1, while i is the zero-based index used for the
				// list selection.
				ini.setProfileIndex(i + 1);
				string strDataCmp = System.IO.Path.GetFileName(ini.getProfile("Profile", "Link"));
				// The first matching profile wins; later profiles linked to the same program are
				// never selected.
				if (strData.Equals(strDataCmp))
				{
					ThreadPool.QueueUserWorkItem(o =>
						{
							// The event arrives off the UI thread, so the selection change goes
							// through the control's Dispatcher. Because the method returns right
							// after queuing, i still holds the matched index when the action runs.
							Dispatcher.BeginInvoke(new Action(
							()=>
							{
								MainPage.getInstance().lvProfileOnKb.SelectedIndex = i;
							}));
						});
					return;
				}
			}
		}

		private void UnlinkProgramToProfile(object sender, EventArrivedEventArgs e)
		{
		}

		private void OnClick(object sender, EventArgs e)
		{
			// Close and Cancel hide the panel without writing anything.
			if ((Button)sender == btnClose ||
				(Button)sender == btnCancel)
			{
				Visibility = Visibility.Collapsed;
				return;
			}

			if ((Button)sender == btnLinkProgram)
			{
				System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
				openFileDialog.RestoreDirectory = true;
				// The dialog starts in the folder of the running assembly and lists only .exe
				// files; the text box changes only when the user confirms.
				openFileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
				openFileDialog.Filter = "Exe Files (*.exe)|*.exe";
				if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					tbProgramLink.Text = openFileDialog.FileName;
				return;
			}

			if ((Button)sender == btnOK)
			{
				int iStore = IniHelper.getInstance().getProfileIndex();
				IniHelper.getInstance().setProfileIndex(m_iProfileIndex);
				// Stores the full path under this profile, swapping the shared index in and back
				// out as when the panel is shown.
				IniHelper.getInstance().setProfile("Profile", "Link", tbProgramLink.Text);
				IniHelper.getInstance().setProfileIndex(iStore);

				// The watcher query appends .exe itself, so only the bare name is passed;
				// C:\Games\foo.exe becomes foo.
				string strProgramLink = System.IO.Path.GetFileNameWithoutExtension(tbProgramLink.Text);
				SetLinkProgram(m_iProfileIndex - 1, strProgramLink);

				Visibility = Visibility.Collapsed;
			}
		}
	}
}
