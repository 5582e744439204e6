using System.ComponentModel;

namespace GallaTor.Core {

	/// <summary>
	/// Classe de base des objets qui signalent les changements de leurs propriétés, avant
	/// (<see cref="INotifyPropertyChanging"/>) et après (<see cref="INotifyPropertyChanged"/>).
	/// </summary>
	public abstract class NotifyPropertyChangingObject : INotifyPropertyChanging, INotifyPropertyChanged {

		public event PropertyChangingEventHandler? PropertyChanging;

		public event PropertyChangedEventHandler? PropertyChanged;

		/// <summary>
		/// Déclenche l'évènement <see cref="PropertyChanging"/>.
		/// </summary>
		protected virtual void OnPropertyChanging (PropertyChangingEventArgs e) {
			PropertyChanging?.Invoke(this, e);
		}

		/// <summary>
		/// Déclenche l'évènement <see cref="PropertyChanged"/>.
		/// </summary>
		protected virtual void OnPropertyChanged (PropertyChangedEventArgs? e) {
			PropertyChanged?.Invoke(this, e);
		}

		/// <summary>
		/// Signale qu'une propriété va changer ; sans nom, toutes les propriétés sont concernées.
		/// </summary>
		protected void RaisePropertyChanging (string? propertyName = null) {
			OnPropertyChanging(new PropertyChangingEventArgs(propertyName));
		}

		/// <summary>
		/// Signale qu'une propriété a changé ; sans nom, toutes les propriétés sont concernées.
		/// </summary>
		protected void RaisePropertyChanged (string? propertyName = null) {
			OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}
	}
}
