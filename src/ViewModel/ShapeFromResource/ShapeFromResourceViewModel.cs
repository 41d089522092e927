/*
 * Bindable state for a map view showing a vehicle with a spreader implement and the maps of the
 * current work plan. Each property setter raises PropertyChanged, and all setters except Shapes
 * skip the event when the value is unchanged. Run must be called first to store the user session.
 * InitializeData then reads that session, resets every view property to fixed defaults, builds a
 * single-section vehicle and refills Shapes in place with the non-null maps of the work plan.
 * Because Shapes is cleared and refilled rather than replaced, bound views see collection changes
 * on the same instance.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Solribex.Aplicacao.Login.Aplicacao.GerenciamentoTrabalho;
using Solribex.Aplicacao.Login.Aplicacao.Login;
using Solribex.Mathematics.Model.Drawing;
using Solribex.Mathematics.Model.GeoMapping;
using Solribex.Mathematics.Model.Geometry.DoublePrecision;
using Solribex.Presentation.View.Components.Shapes.Domain;
using Solribex.Presentation.View.Components.Shapes.Enums;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.ShapeFromResource
{
    public class ShapeFromResourceViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Null until Run is called, and InitializeData dereferences it.
        /// </summary>
        private SessaoUsuario sessaoUsuario;
        /// <summary>
        /// Created in the constructor so InitializeData can call Clear on it. Assigning null
        /// through Shapes would make that Clear throw NullReferenceException.
        /// </summary>
        private ObservableCollection<ShapeMap> shapes;
        private bool drawGrid;
        private bool multiShape;
        private double perspectiveInclination;
        private ObservableCollection<object> points;
        private Vehicle vehicle;
        private double viewHeight;
        private ViewMode viewMode;
        private double viewWidth;
        private double zoom;

        public ShapeFromResourceViewModel()
        {
            this.Shapes = new ObservableCollection<ShapeMap>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool DrawGrid
        {
            get => this.drawGrid;
            set
            {
                // Guard against repeated notifications: setting the same value raises no
                // PropertyChanged.
                if (this.drawGrid == value) return;
                this.drawGrid = value;
                this.OnPropertyChanged(nameof(DrawGrid));
            }
        }

        public bool MultiShape
        {
            get => this.multiShape;
            set
            {
                if (this.multiShape == value) return;
                this.multiShape = value;
                this.OnPropertyChanged(nameof(MultiShape));
            }
        }

        public double PerspectiveInclination
        {
            get => this.perspectiveInclination;
            set
            {
                // Exact double comparison, so any difference, however small, counts as a change
                // and notifies.
                if (this.perspectiveInclination == value) return;
                this.perspectiveInclination = value;
                this.OnPropertyChanged(nameof(PerspectiveInclination));
            }
        }

        public ObservableCollection<object> Points
        {
            get => this.points;
            set
            {
                // object.Equals is used here, so a type-specific Equals override on the collection
                // type would decide; otherwise this is reference equality.
                if (Equals(this.points, value)) return;
                this.points = value;
                this.OnPropertyChanged(nameof(Points));
            }
        }

        public ObservableCollection<ShapeMap> Shapes
        {
            get => this.shapes;
            set
            {
                // Unlike the other setters, this one raises PropertyChanged even when the same
                // instance is assigned again. Only the field assignment is skipped.
                if (value != this.shapes)
                {
                    this.shapes = value;
                }
                this.OnPropertyChanged(nameof(Shapes));
            }
        }

        public Vehicle Vehicle
        {
            get => this.vehicle;
            set
            {
                // object.Equals defers to any Equals override on Vehicle. With no override it
                // compares references, so a new Vehicle with identical values still notifies.
                if (Equals(this.vehicle, value)) return;
                this.vehicle = value;
                this.OnPropertyChanged(nameof(Vehicle));
            }
        }

        public double ViewHeight
        {
            get => this.viewHeight;
            set
            {
                if (this.viewHeight == value) return;
                this.viewHeight = value;
                this.OnPropertyChanged(nameof(ViewHeight));
            }
        }

        public ViewMode ViewMode
        {
            get => this.viewMode;
            set
            {
                if (this.viewMode == value) return;
                this.viewMode = value;
                this.OnPropertyChanged(nameof(ViewMode));
            }
        }

        public double ViewWidth
        {
            get => this.viewWidth;
            set
            {
                if (this.viewWidth == value) return;
                this.viewWidth = value;
                this.OnPropertyChanged(nameof(ViewWidth));
            }
        }

        public double Zoom
        {
            get => this.zoom;
            set
            {
                if (this.zoom == value) return;
                this.zoom = value;
                this.OnPropertyChanged(nameof(Zoom));
            }
        }

        /// <summary>
        /// Only stores the session and loads nothing. InitializeData must follow it, or it fails on
        /// the null session.
        /// </summary>
        public void Run(SessaoUsuario sessaoUsuario)
        {
            this.sessaoUsuario = sessaoUsuario;
        }

        /// <summary>
        /// Each call rebuilds the vehicle and the Points collection as new instances. It also
        /// empties and refills the existing Shapes collection, so calling it twice leaves one copy
        /// of each map, not two.
        /// </summary>
        public void InitializeData()
        {
            var secoes = new List<VehicleImplementSection>();
            this.DrawGrid = true;
            // The implement gets exactly one section, starting in the Inactive state.
            secoes.Add(new VehicleImplementSection { Status = ImplementStatus.Inactive });
            this.Vehicle = new Vehicle
            {
                FixVechicleAtCenterInLockedNavigation = true,
                VehicleHeight = 5d,
                VehicleWidth = 3d,
                VehicleInMovement = false,
                VehiclePosition = new Point2D(0d, 0d),
                VehicleRotation = 0d,
                VehicleVisible = true,
                Implement = new VehicleImplement
                {
                    ImplementVisible = true,
                    ImplementSections = secoes,
                    ImplementType = ImplementType.Spreader,
                    ImplementSectionHeight = 1d,
                    ImplementSectionWidth = 1d,
                    ImplementSectionActiveColor = Color.FromArgb(0, 255, 0),
                    ImplementSectionInactiveColor = Color.FromArgb(255, 0, 0)
                }
            };
            this.Vehicle.Implement.ImplementSections = secoes;
            this.MultiShape = false;
            this.PerspectiveInclination = 0d;
            // A new empty collection replaces any previous one. This raises PropertyChanged unless
            // Equals treats the two as the same.
            this.Points = new ObservableCollection<object>();
            this.ViewHeight = 30d;
            this.ViewMode = ViewMode.LockedNavigation;
            this.ViewWidth = 50d;
            this.Zoom = 0d;
            // Writes to the field rather than the property, so bound views are notified only
            // through the collection's own change events, not through PropertyChanged for Shapes.
            this.shapes.Clear();
            // The explicit cast throws InvalidCastException if PlanejamentoTrabalho is some other
            // type. If it is null, the cast yields null and the member access throws
            // NullReferenceException.
            var mapas = ((PlanejamentoTrabalhoBase)this.sessaoUsuario.PlanejamentoTrabalho).MapasPlanejamentoTrabalho
                .Where(x => x.Mapa != null)
                .Select(x => x.Mapa)
                .ToList();
            // Maps are added one by one in plan order, so each Add produces its own
            // collection-changed notification.
            foreach (var mapa in mapas)
            {
                this.shapes.Add(mapa);
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call makes raising the event harmless when no view has
            // subscribed.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
