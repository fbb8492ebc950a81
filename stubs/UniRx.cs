// Stand-in for UniRx: a reactive value that tells its subscribers each new value.
using System;
using System.Collections.Generic;

namespace UniRx
{
	/// <summary>A subscriber gets the current value at once, then every change.</summary>
	public class ReactiveProperty<T> : IObservable<T>
	{
		private readonly List<IObserver<T>> observers = new List<IObserver<T>>();
		private T value;

		public ReactiveProperty(T initialValue = default(T)) { value = initialValue; }

		public T Value
		{
			get { return value; }
			set
			{
				if (EqualityComparer<T>.Default.Equals(this.value, value)) return;
				this.value = value;
				foreach (IObserver<T> observer in observers.ToArray()) observer.OnNext(value);
			}
		}

		public IDisposable Subscribe(IObserver<T> observer)
		{
			observers.Add(observer);
			observer.OnNext(value);
			return new Subscription(() => observers.Remove(observer));
		}

		private sealed class Subscription : IDisposable
		{
			private Action dispose;

			public Subscription(Action dispose) { this.dispose = dispose; }

			public void Dispose() { dispose?.Invoke(); dispose = null; }
		}
	}

	public static class ObservableExtensions
	{
		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
		{
			return source.Subscribe(new Observer<T>(onNext));
		}

		public static IDisposable SubscribeToText<T>(this IObservable<T> source, UnityEngine.UI.Text text)
		{
			return source.Subscribe(x => text.text = x.ToString());
		}

		private sealed class Observer<T> : IObserver<T>
		{
			private readonly Action<T> onNext;

			public Observer(Action<T> onNext) { this.onNext = onNext; }

			public void OnNext(T value) { onNext(value); }

			public void OnError(Exception error) { throw error; }

			public void OnCompleted() { }
		}
	}
}
