using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A surface that holds items. While disabled it takes nothing and its items can't be touched.
/// When UseOnRemoveParticles is On, an item of ContentReceivingParticles gets OnRemoveParticles
/// as it is taken out.
/// </summary>
public class Container : WorldSurface
{
	public enum EnabledState
	{
		Off,
		On
	}

	public ParticleSystem OnRemoveParticles;
	/// <summary>How many items it holds at most; 0 for no limit.</summary>
	public int MaxContent;

	public EnabledState UseOnRemoveParticles { get; set; }
	public List<Item> ContentReceivingParticles { get; set; } = new List<Item>();
	public bool lock_ContentReceivingParticles { get; set; }

	public bool IsEnabled { get; private set; } = true;

	public bool HasContent
	{
		get { return GetContent().Count > 0; }
	}

	public List<Item> GetContent()
	{
		var content = new List<Item>();
		foreach (var thing in GetAttachedThings())
		{
			if (thing is Item item)
			{
				content.Add(item);
			}
		}
		return content;
	}

	public void SetEnabled(bool enabled)
	{
		IsEnabled = enabled;
		foreach (var item in GetContent())
		{
			if (item.TouchParser != null)
			{
				item.TouchParser.enabled = enabled;
			}
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		DepthSorting.OnDetachPost += OnRemoved;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		DepthSorting.OnDetachPost -= OnRemoved;
	}

	private void OnRemoved(ComponentContainer thing)
	{
		if (UseOnRemoveParticles == EnabledState.On && OnRemoveParticles != null && ContentReceivingParticles.Remove(thing as Item))
		{
			var particles = Instantiate(OnRemoveParticles, thing.transform.position, Quaternion.identity);
			particles.transform.SetParent(thing.transform);
		}
	}
}
