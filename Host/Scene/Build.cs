using System;
using System.Reflection;
using UnityEngine;

// Creates scene objects and sets their fields by name, as Unity does when it loads a scene or a prefab.
public static class Build
{
	const BindingFlags MEMBER = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	public static GameObject Prefabs;

	public static GameObject Go(GameObject _parent, string _strName, bool _bActive = true)
	{
		GameObject go = new GameObject(_strName);
		go.SetActive(_bActive);
		if (null != _parent)
			go.transform.parent = _parent.transform;
		return go;
	}

	public static GameObject Go(GameObject _parent, string _strName, float _fX, float _fY, bool _bActive = true)
	{
		GameObject go = Go(_parent, _strName, _bActive);
		go.transform.localPosition = new Vector3(_fX, _fY, 0f);
		return go;
	}

	public static T Add<T>(GameObject _go) where T : Component
	{
		return _go.AddComponent<T>();
	}

	public static T Child<T>(GameObject _parent, string _strName, bool _bActive = true) where T : Component
	{
		return Go(_parent, _strName, _bActive).AddComponent<T>();
	}

	public static UILabel Label(GameObject _parent, string _strName, string _strText = "", bool _bActive = true)
	{
		UILabel label = Child<UILabel>(_parent, _strName, _bActive);
		label.text = _strText;
		return label;
	}

	public static UISprite Sprite(GameObject _parent, string _strName, string _strSprite = "", bool _bActive = true)
	{
		UISprite sprite = Child<UISprite>(_parent, _strName, _bActive);
		sprite.spriteName = _strSprite;
		return sprite;
	}

	// a label the prefab keeps in the current language
	public static void Localize(GameObject _go, string _strKey)
	{
		UILocalize localize = _go.GetComponent<UILocalize>();
		if (null == localize)
			localize = _go.AddComponent<UILocalize>();
		localize.key = _strKey;
	}

	// a tween the code plays itself: off until played
	public static T Tween<T>(GameObject _go) where T : UITweener
	{
		T tween = _go.AddComponent<T>();
		tween.enabled = false;
		return tween;
	}

	// a scale tween the code plays: from (_fX, _fY) back to 1 in _fDuration
	public static TweenScale Scale(GameObject _go, float _fX, float _fY, float _fDuration)
	{
		TweenScale tween = Tween<TweenScale>(_go);
		tween.from = new Vector3(_fX, _fY, 1f);
		tween.duration = _fDuration;
		return tween;
	}

	// a fade the code plays: from 1 to 0 in _fDuration, then _strMethod on _target
	public static TweenAlpha Fade(GameObject _go, float _fDuration, MonoBehaviour _target, string _strMethod)
	{
		TweenAlpha tween = Tween<TweenAlpha>(_go);
		tween.from = 1f;
		tween.to = 0f;
		tween.duration = _fDuration;
		tween.onFinished.Add(Call(_target, _strMethod));
		return tween;
	}

	// a prefab asset: kept under the inactive prefab root, registered under its Resources path if given
	public static GameObject Prefab(string _strName, string _strPath = null)
	{
		GameObject go = Go(Prefabs, _strName);
		if (null != _strPath)
			Resources.Register(_strPath, go);
		return go;
	}

	public static void Set(object _target, string _strField, object _value)
	{
		for (Type type = _target.GetType(); null != type; type = type.BaseType)
		{
			FieldInfo field = type.GetField(_strField, MEMBER | BindingFlags.DeclaredOnly);
			if (null != field)
			{
				field.SetValue(_target, _value);
				return;
			}
		}
		throw new MissingFieldException(_target.GetType().Name, _strField);
	}

	// the prefab's own parts: a child named after each empty field of a widget, tween or script type (the script's parts in turn)
	public static T Auto<T>(T _component) where T : Component
	{
		for (Type type = _component.GetType(); typeof(MonoBehaviour) != type; type = type.BaseType)
		{
			foreach (FieldInfo field in type.GetFields(MEMBER | BindingFlags.DeclaredOnly))
			{
				if (!field.IsPublic && !field.IsDefined(typeof(SerializeField)))
					continue;
				if (field.IsDefined(typeof(NonSerializedAttribute)) || null != field.GetValue(_component))
					continue;
				if (typeof(GameObject) == field.FieldType)
				{
					field.SetValue(_component, Go(_component.gameObject, field.Name));
				}
				else if (typeof(Component).IsAssignableFrom(field.FieldType) && !field.FieldType.IsAbstract)
				{
					Component part = Go(_component.gameObject, field.Name).AddComponent(field.FieldType);
					if (part is UITweener)
						((UITweener)part).enabled = false;
					else if (part is MonoBehaviour && field.FieldType.Assembly == typeof(UIManager).Assembly)
						Auto(part);
					field.SetValue(_component, part);
				}
			}
		}
		return _component;
	}

	// a path below _from: names joined by '/', NAME#N is the N-th of same-named siblings
	public static GameObject Find(GameObject _from, string _strPath)
	{
		Transform cur = _from.transform;
		foreach (string strPart in _strPath.Split('/'))
		{
			string strName = strPart;
			int iIndex = 0;
			int iSharp = strPart.LastIndexOf('#');
			if (0 < iSharp && int.TryParse(strPart.Substring(iSharp + 1), out iIndex))
				strName = strPart.Substring(0, iSharp);

			Transform next = null;
			for (int i = 0; i < cur.childCount && null == next; ++i)
			{
				if (cur.GetChild(i).name == strName && 0 == iIndex--)
					next = cur.GetChild(i);
			}
			if (null == next)
				return null;
			cur = next;
		}
		return cur.gameObject;
	}

	// an inspector callback: _strMethod on _target
	public static EventDelegate Call(MonoBehaviour _target, string _strMethod)
	{
		MethodInfo method = _target.GetType().GetMethod(_strMethod, MEMBER);
		return new EventDelegate((EventDelegate.Callback)Delegate.CreateDelegate(typeof(EventDelegate.Callback), _target, method));
	}

	// the button's onClick calls _strMethod on _target
	public static void OnClick(GameObject _go, MonoBehaviour _target, string _strMethod)
	{
		UIButton button = _go.GetComponent<UIButton>();
		if (null == button)
			button = _go.AddComponent<UIButton>();
		button.onClick.Add(Call(_target, _strMethod));
	}
}
