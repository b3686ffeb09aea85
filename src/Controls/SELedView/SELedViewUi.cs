/*
 * A WinForms control with eight lamp picture boxes whose images are loaded from an "images" folder
 * beside the executing assembly. The constructor gives some lamps fixed images and fills a list
 * whose index order turns a state number into an image file name. AttachViewModelElement
 * subscribes to the view model's PropertyChanged and runs a full refresh. After that, every change
 * goes through UpdateProperty, which forwards the location and, on a full refresh or a
 * "DataSource" change, reloads the images of lamps 4, 5 and 7 from the view model's list.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using MmSoftware.DtmManager.DtmUi.ViewModel;
using MmSoftware.DtmManager.DtmUi.WinFormsControls;
using CydaVel.Controls.SELedView.Model;

namespace CydaVel.Controls.SELedView
{
    public partial class SELedViewUi : FdtControl, IDtmUiArea<SELedViewViewModel>
    {
        private const string ImgNameRed = "red.png";
        private const string ImgNameGreen = "green.png";
        private const string ImgNameYellow = "yellow.png";
        private const string ImgNameFlash = "flash.png";

        private SELedViewViewModel _viewModel;
        private List<LedInformation> _dataSource;
        private readonly string _imagePath;
        /// <summary>
        /// The position in this list is the LED state: 0 is green, 1 red, 2 yellow, 3 flash. A
        /// state outside 0 to 3 makes the indexer throw ArgumentOutOfRangeException.
        /// </summary>
        private List<string> _imageNameList = new List<string>();

        public SELedViewUi()
        {
            InitializeComponent();
            // Images are read from disk next to the assembly, so a missing file makes
            // Image.FromFile throw FileNotFoundException while the control is being constructed.
            string assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            _imagePath = Path.Combine(assemblyPath, "images");

            // Image.FromFile keeps the file open until the Image is disposed.
            picLEDA.Image = Image.FromFile(Path.Combine(_imagePath, ImgNameGreen));
            picLEDA.SizeMode = PictureBoxSizeMode.StretchImage;
            picLEDB.Image = Image.FromFile(Path.Combine(_imagePath, ImgNameRed));
            picLEDB.SizeMode = PictureBoxSizeMode.StretchImage;
            picLEDC.Image = Image.FromFile(Path.Combine(_imagePath, ImgNameRed));
            picLEDC.SizeMode = PictureBoxSizeMode.StretchImage;

            // Lamps D, E and G get no image here and stay blank until UpdateProperty sets them
            // from the data source.
            picLEDD.SizeMode = PictureBoxSizeMode.StretchImage;
            picLEDE.SizeMode = PictureBoxSizeMode.StretchImage;

            picLEDF.Image = Image.FromFile(Path.Combine(_imagePath, ImgNameYellow));
            picLEDF.SizeMode = PictureBoxSizeMode.StretchImage;
            picLEDG.SizeMode = PictureBoxSizeMode.StretchImage;
            picLEDH.Image = Image.FromFile(Path.Combine(_imagePath, ImgNameYellow));
            picLEDH.SizeMode = PictureBoxSizeMode.StretchImage;

            // The add order fixes the state-to-image mapping used in UpdateProperty, so reordering
            // these lines changes what every state shows.
            _imageNameList.Add(ImgNameGreen);
            _imageNameList.Add(ImgNameRed);
            _imageNameList.Add(ImgNameYellow);
            _imageNameList.Add(ImgNameFlash);
        }

        /// <summary>
        /// Unsubscribing stops a detached view model from driving this control; calling this when
        /// nothing is attached does nothing.
        /// </summary>
        public void ReleaseViewModelElement()
        {
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= HandleViewModelPropertyChanged;
                _viewModel = null;
            }
        }

        /// <summary>
        /// The previous model is released first so that two models never both raise updates here. A
        /// null argument throws when the handler is added.
        /// </summary>
        public void AttachViewModelElement(SELedViewViewModel viewModelElement)
        {
            ReleaseViewModelElement();
            _viewModel = viewModelElement;
            _viewModel.PropertyChanged += HandleViewModelPropertyChanged;
            // A null property name counts as "everything changed", so the new model is applied in
            // full.
            UpdateProperty(null);
        }

        public SELedViewViewModel ViewModelElement
        {
            get { return _viewModel; }
        }

        /// <summary>
        /// Only the designer's components container is disposed here; the picture boxes are
        /// released through the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void HandleViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            UpdateProperty(e.PropertyName);
        }

        /// <summary>
        /// A null or empty propertyName refreshes all data; any other name refreshes only the
        /// property it names.
        /// </summary>
        private void UpdateProperty(string propertyName)
        {
            // location must always be updated
            OnControlPropertyChanged(_viewModel, "LocationX");
            OnControlPropertyChanged(_viewModel, "LocationY");

            bool allChanged = string.IsNullOrEmpty(propertyName);

            if (allChanged || (propertyName == "DataSource"))
            {
                _dataSource = _viewModel.DataSource;

                // Only LedNo 4, 5 and 7 map to lamps; other numbers are skipped. If a number
                // appears twice, the later entry wins. For example, LedNo 5 with LedState 2 shows
                // yellow.png on picLEDE. A null DataSource throws in this loop.
                foreach (LedInformation ledInformation in _dataSource)
                {
                    // This stays null for unmatched numbers, so no image is disposed for them.
                    Image previousImage = null;
                    switch (ledInformation.LedNo)
                    {
                        case 4:
                            previousImage = picLEDD.Image;
                            picLEDD.Image = Image.FromFile(Path.Combine(_imagePath, _imageNameList[ledInformation.LedState]));
                            break;
                        case 5:
                            previousImage = picLEDE.Image;
                            picLEDE.Image = Image.FromFile(Path.Combine(_imagePath, _imageNameList[ledInformation.LedState]));
                            break;
                        case 7:
                            previousImage = picLEDG.Image;
                            picLEDG.Image = Image.FromFile(Path.Combine(_imagePath, _imageNameList[ledInformation.LedState]));
                            break;
                    }

                    // The image the lamp showed before is disposed, which frees its file.
                    if (previousImage != null) { previousImage.Dispose(); }
                }
            }
        }
    }
}
