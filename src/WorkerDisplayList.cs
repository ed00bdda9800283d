/*
 * Keeps one display card per worker in ObjectiveManager.Workers, instantiated from a prefab under
 * this transform. Each frame it checks the counts and the membership in both directions, and
 * rebuilds everything on any mismatch.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class WorkerDisplayList : MonoBehaviour
{
	public WorkerDisplayInstance WorkerDisplayPrefab;
	public UnityEvent DisplayListUpdated;

	public List<WorkerDisplayInstance> instances { get; private set; } = new List<WorkerDisplayInstance>();

	private void Start()
	{
		// The prefab serves as a hidden template; each copy is activated when it is created.
		WorkerDisplayPrefab.gameObject.SetActive(false);
	}

	private void Update()
	{
		bool needToRebuild = false;
		// The count check alone would miss a swap of one worker for another, so membership is
		// checked both ways below.
		if (instances.Count != Singleton<ObjectiveManager>.Instance.Workers.Count)
		{
			needToRebuild = true;
		}

		foreach (var instance in instances)
		{
			if (!Singleton<ObjectiveManager>.Instance.Workers.Contains(instance.theWorker))
			{
				needToRebuild = true;
			}
		}
		foreach (var worker in Singleton<ObjectiveManager>.Instance.Workers)
		{
			if (!instances.Any(displayedWorker => displayedWorker.theWorker == worker))
			{
				needToRebuild = true;
			}
		}

		if (needToRebuild)
		{
			// A rebuild destroys every existing card and creates new ones in the current worker
			// order, so listeners must take the new instances from the instances list.
			foreach (var instance in instances)
			{
				Destroy(instance.gameObject);
			}
			instances.Clear();

			foreach (var worker in Singleton<ObjectiveManager>.Instance.Workers)
			{
				var instantiated = Instantiate(WorkerDisplayPrefab, transform);
				instantiated.Setup(worker);
				instantiated.gameObject.SetActive(true);
				instances.Add(instantiated);
			}

			// Raised only after a rebuild, never on frames where nothing changed.
			DisplayListUpdated.Invoke();
		}
	}
}
