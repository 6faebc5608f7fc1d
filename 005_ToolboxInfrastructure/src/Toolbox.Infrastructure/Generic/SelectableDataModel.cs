/*
 * Wraps a data value with a selection flag. Data is fixed once the constructor sets it. Each set
 * of IsSelected raises PropertyChanged, even when the value is unchanged.
 */
using System.ComponentModel;

namespace Toolbox.Infrastructure.Generic {
	public class SelectableDataModel<T> : INotifyPropertyChanged {
		private bool _isSelected;
		private T _data;

		public SelectableDataModel(T data) {
			Data = data;
		}

		public T Data {
			get => _data;
			private set => _data = value;
		}

		public bool IsSelected {
			get => _isSelected;
			set {
				_isSelected = value;
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected)));
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;
	}
}
