/* Stand-in for the FenleZa browser client, which is not in this repository: a small working
   replacement written from what the server code calls (LiveSpellInstance, its options,
   ActivateAsYouTypeOnLoad, CheckInWindow and livespell.ajax.pickupIframe). See README.md. */
(function () {
	if (window.livespell) return;
	var script = document.currentScript || document.getElementsByTagName('script')[document.getElementsByTagName('script').length - 1];
	var folder = script.src.replace(/include\.js[^\/]*$/, '');
	var W = '\x01', X = '\x02', Y = '\x05', LETTERS = "A-Za-z\u00C0-\u00FF'";
	var waiting = {}, count = 0;

	window.livespell = { ajax: {
		// A reply by iframe: the handler's text (escaped by the page) before the script that calls this.
		pickupIframe: function (html) {
			var box = document.createElement('textarea');
			box.innerHTML = html.split(/<script/i)[0];
			var parts = box.value.split(Y), done = waiting[parts[1]];
			delete waiting[parts[1]];
			if (done) done(parts);
		}
	} };

	window.LiveSpellInstance = function () {
		this.Fields = 'ALL';
		this.Language = 'English (International)';
		this.ServerModel = 'aspx';
		this.BypassAuthentication = false;
		this.AddWordsToDictionary = 'USER';
		this.Delay = 888;
		this.UniqueIDNetPostBack = '';
	};

	// Sends words to the handler beside this script; done gets the reply split at its delimiter.
	function send(inst, command, words, done) {
		var sender = 'fz' + (++count);
		var url = folder + 'core/default.' + (inst.ServerModel == 'asp.net' ? 'ashx' : 'aspx') + '?command=' + command +
			'&args=' + encodeURIComponent(words.join(W)) + '&lan=' + encodeURIComponent(inst.Language) + '&sender=' + sender;
		if (inst.BypassAuthentication) {
			var frame = document.createElement('iframe');
			frame.style.display = 'none';
			waiting[sender] = function (parts) { frame.parentNode.removeChild(frame); done(parts); };
			frame.src = url + '&script=1';
			document.body.appendChild(frame);
			return;
		}
		var xhr = new XMLHttpRequest();
		xhr.onload = function () { done(xhr.responseText.split(Y)); };
		xhr.open('GET', url);
		xhr.send();
	}

	// Fields: comma-separated ids, or ALL, TEXTAREAS and TEXTINPUTS.
	function fields(inst) {
		var found = [];
		function add(list) { for (var i = 0; i < list.length; i++) if (found.indexOf(list[i]) < 0) found.push(list[i]); }
		String(inst.Fields).split(',').forEach(function (name) {
			name = name.replace(/^\s+|\s+$/g, '');
			var key = name.toUpperCase();
			if (key == 'ALL' || key == 'TEXTAREAS') add(document.getElementsByTagName('textarea'));
			if (key == 'ALL' || key == 'TEXTINPUTS') add(document.querySelectorAll('input[type=text], input:not([type])'));
			if (document.getElementById(name)) add([document.getElementById(name)]);
		});
		return found;
	}

	function wordsOf(list) {
		var words = [];
		list.forEach(function (field) {
			(field.value.match(new RegExp('[' + LETTERS + ']+', 'g')) || []).forEach(function (w) {
				w = w.replace(/^'+|'+$/g, '');
				if (w && words.indexOf(w) < 0) words.push(w);
			});
		});
		return words;
	}

	function whenLoaded(run) {
		if (document.readyState == 'complete') run(); else window.addEventListener('load', run);
	}

	LiveSpellInstance.prototype.ActivateAsYouTypeOnLoad = function () {
		var inst = this;
		whenLoaded(function () {
			fields(inst).forEach(function (field) {
				var timer = null;
				field.addEventListener('input', function () {
					clearTimeout(timer);
					timer = setTimeout(function () { inst.checkField(field); }, inst.Delay);
				});
				inst.checkField(field);
			});
		});
	};

	// Marks a field with a red outline and lists its misspelt words in its title.
	LiveSpellInstance.prototype.checkField = function (field) {
		var words = wordsOf([field]);
		if (!words.length) { field.style.outline = ''; field.title = ''; return; }
		send(this, 'CTXSPELL', words, function (parts) {
			var bad = words.filter(function (w, i) { return parts[2].charAt(i) == 'F'; });
			field.style.outline = bad.length ? '2px solid red' : '';
			field.title = bad.length ? 'Misspelt: ' + bad.join(', ') : '';
		});
	};

	function button(text, onclick) {
		var b = document.createElement('button');
		b.type = 'button';
		b.textContent = text;
		b.onclick = onclick;
		return b;
	}

	LiveSpellInstance.prototype.CheckInWindow = function () {
		var inst = this, list = fields(this), words = wordsOf(list);
		send(inst, 'WINSETUP', words, function (parts) {
			var suggestions = (parts[4] || '').split(W);
			var dialog = document.createElement('div');
			dialog.className = 'fenleza-dialog';
			dialog.style.cssText = 'position:fixed;top:20%;left:30%;background:#fff;border:2px solid #333;padding:10px;z-index:9999;font:13px Arial';
			dialog.appendChild(document.createElement('b')).textContent = 'Spelling';
			var rows = 0;
			words.forEach(function (word, i) {
				if (parts[2].charAt(i) != 'F') return;
				rows++;
				var row = dialog.appendChild(document.createElement('div'));
				row.word = word;
				row.appendChild(document.createElement('span')).textContent = word + ': ';
				(suggestions[i] ? suggestions[i].split(X) : []).forEach(function (s) {
					row.appendChild(button(s, function () {
						var re = new RegExp('(^|[^' + LETTERS + '])' + word.replace(/[.*+?^${}()|[\]\\]/g, '\\$&') + '(?![' + LETTERS + '])', 'g');
						list.forEach(function (field) { field.value = field.value.replace(re, '$1' + s); });
						dialog.removeChild(row);
					}));
				});
				if (String(inst.AddWordsToDictionary).toUpperCase() == 'SERVER')
					row.appendChild(button('Add', function () { send(inst, 'SAVEWORD', [word], function () {}); dialog.removeChild(row); }));
			});
			if (!rows) dialog.appendChild(document.createElement('div')).textContent = 'No spelling errors.';
			dialog.appendChild(button('Close', function () {
				var left = [].filter.call(dialog.childNodes, function (n) { return n.word; }).map(function (n) { return n.word; });
				dialog.parentNode.removeChild(dialog);
				if (inst.UniqueIDNetPostBack && window.__doPostBack) __doPostBack(inst.UniqueIDNetPostBack, left.join(';'));
			}));
			document.body.appendChild(dialog);
		});
	};
})();
