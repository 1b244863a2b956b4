// What the server renders and what a postback does, on the example site.
const { test } = require('node:test');
const assert = require('node:assert');
const { get, postBack, open } = require('./helper');

// The option cells of a combobox, in rendered order, with their tooltips and icons.
function options(html, id) {
  const pattern = new RegExp('<tr title="([^"]*)">(?:<td class="ob_cbOptionIconContainer"><img class="ob_cbOptionIcon" src="([^"]*)"[^>]*/></td>)?<td[^>]*id="ob_' + id + 'Option\\d+">([^<]*)</td>', 'g');
  return [...html.matchAll(pattern)].map(([, tooltip, icon, text]) => [text, tooltip, icon || '']);
}

test('options declared in markup render with their icons and tooltips, and custom options with their HTML', async () => {
  const { body } = await get('Default.aspx');
  assert.deepStrictEqual(options(body, 'Colors'), [
    ['Red', 'The colour of fire', 'images/red.gif'], ['Green', 'The colour of grass', 'images/green.gif'], ['Blue', '', '']]);
  assert.match(body, /id="ob_ColorsCustomOption0" ><b>More colours<\/b> on request<\/td>/);
});

test('options and custom options added from code render the same', async () => {
  const { body } = await get('Default.aspx');
  assert.deepStrictEqual(options(body, 'Fruits'), [
    ['Apple', 'A crisp fruit', 'images/red.gif'], ['Pear', '', ''], ['Lime', 'A sour fruit', 'images/green.gif']]);
  assert.match(body, /id="ob_FruitsCustomOption0" ><i>Picked today<\/i><\/td>/);
});

test('data binding takes options from a DataTable, an IDataReader, a Hashtable, an ArrayList, a list of strings and a list of objects', async () => {
  const { body } = await get('DataBinding.aspx');
  assert.deepStrictEqual(options(body, 'FromTable'), [
    ['France', 'Paris', 'images/red.gif'], ['Italy', 'Rome', ''], ['Spain', 'Madrid', 'images/red.gif?title=&quot;es&quot;']]);
  assert.deepStrictEqual(options(body, 'FromReader'), [['France', '', ''], ['Italy', '', ''], ['Spain', '', '']]);
  assert.deepStrictEqual(options(body, 'FromHashtable'), [['Small', '', '']]);
  assert.deepStrictEqual(options(body, 'FromArrayList'), [['North', '', ''], ['South', '', '']]);
  assert.deepStrictEqual(options(body, 'FromStrings'), [['Up', '', ''], ['Down', '', '']]);
  assert.deepStrictEqual(options(body, 'FromObjects'), [['Oslo', '', ''], ['Riga', '', '']]);
  // values reach the client: bound fields, dictionary keys, list positions and object properties
  for (const value of ["FromTable.o_m['1:fr']", "FromReader.o_m['1:it']", "FromHashtable.o_m['1:s']", "FromArrayList.o_m['1:1']", "FromObjects.o_m['1:rig']"]) {
    assert.ok(body.includes(value), value);
  }

  // after a postback the bound options come back from the view state, beside the custom option from markup, once
  const posted = await postBack('DataBinding.aspx', body, {});
  assert.deepStrictEqual(options(posted, 'FromTable').map((o) => o[0]), ['France', 'Italy', 'Spain']);
  assert.deepStrictEqual(posted.match(/id="ob_FromTableCustomOption\d+"/g), ['id="ob_FromTableCustomOption0"']);
});

test('Cols lays the options out in columns, Sort orders them, SelectedIndex chooses the one handed to the client', async () => {
  const { body } = await get('Layout.aspx');
  const planets = body.slice(body.indexOf('ob_PlanetsContainer'), body.indexOf('ob_PlanetsIFrame'));
  assert.strictEqual(planets.split('<td valign="top">').length - 1, 2);
  assert.deepStrictEqual(options(body, 'Planets').map((o) => o[0]), ['Earth', 'Jupiter', 'Mars', 'Mercury', 'Venus']);
  assert.deepStrictEqual(options(body, 'Seasons').map((o) => o[0]), ['Winter', 'Summer', 'Spring', 'Autumn']);
  assert.match(body, /new oboutCombobox\("Seasons","su", "Summer",/);
  // the client pairs each option, in alphabetical order, with its rendered cell
  assert.match(body, /Seasons\.o_m\['1:au'\]='Autumn';Seasons\.o_K\[0\]=3;/);

  // an option picked from the sorted list stays the one chosen after the postback
  const posted = await postBack('Layout.aspx', body, {
    ob_PlanetsTextbox: 'Mercury', ob_PlanetsHidden: '1', ob_SeasonsTextbox: 'Summer', ob_SeasonsHidden: 'su' });
  assert.match(posted, /new oboutCombobox\("Planets","1", "Mercury",/);
});

test('a postback sets Text, Value and SelectedIndex, raises Change, and keeps options added from code', async () => {
  const first = await get('Default.aspx');
  const body = await postBack('Default.aspx', first.body, {
    ob_ColorsTextbox: '', ob_ColorsHidden: '', ob_FruitsTextbox: 'Pear', ob_FruitsHidden: 'pear' });
  assert.match(body, /<span id="Changed">Fruits changed to Pear \(pear\), index 1<\/span>/);
  assert.deepStrictEqual(options(body, 'Fruits').map((o) => o[0]), ['Apple', 'Pear', 'Lime']);
  assert.match(body, /id="ob_FruitsCustomOption0" ><i>Picked today<\/i>/);
  assert.match(body, /new oboutCombobox\("Fruits","pear", "Pear",/);

  const unchanged = await postBack('Default.aspx', body, {
    ob_ColorsTextbox: '', ob_ColorsHidden: '', ob_FruitsTextbox: 'Pear', ob_FruitsHidden: 'pear' });
  assert.match(unchanged, /<span id="Changed"><\/span>/);
});

test('FolderStyle points the stylesheet and images at its folder; without it WebResource.axd serves them', async () => {
  const styled = await get('Style.aspx');
  assert.match(styled.body, /<link type="text\/css" rel="stylesheet" href="\/style\/style.css" \/>/);
  assert.match(styled.body, /src="\/style\/combobox_arrow_down.gif" id="ob_StyledButtonDown"/);
  assert.match(styled.body, /"\/style\/combobox_arrow_down_over.gif", "\/style\/combobox_arrow_up_over.gif"/);
  assert.strictEqual((await get('style/combobox_arrow_up.gif')).status, 200);

  const plain = await get('Default.aspx');
  const css = plain.body.match(/rel="stylesheet" href="([^"]+)"/)[1].replace(/&amp;/g, '&');
  const image = plain.body.match(/<img src="([^"]+)" id="ob_ColorsButtonUp"/)[1];
  const script = plain.body.match(/<script src="([^"]+)" type="text\/javascript"><\/script>/)[1];
  for (const [url, type, content] of [[css, 'text/css', '.ob_cbOptionOver'], [image, 'image/gif', 'GIF89a'], [script, 'javascript', 'function oboutCombobox(']]) {
    assert.match(url, /^\/WebResource\.axd\?/);
    const resource = await get(url.slice(1));
    assert.strictEqual(resource.status, 200);
    assert.ok(resource.type.includes(type), resource.type);
    assert.ok(resource.body.includes(content), content);
  }
});

test('a combobox shown by an UpdatePanel partial postback, and one outside a server form, get their script', async () => {
  const partial = await open('Partial.aspx');
  await partial.click('#Show');
  await partial.waitForFunction(() => typeof InPanel == 'object' && InPanel.version == '2.0.1');
  await partial.click('#ob_InPanelButtonDown');
  assert.ok(await partial.isVisible('#ob_InPanelOption0'));

  const outside = await open('NoForm.aspx');
  await outside.waitForFunction(() => typeof Outside == 'object');
  await outside.click('#ob_OutsideButtonDown');
  await outside.click('#ob_OutsideOption1');
  assert.strictEqual(await outside.inputValue('#ob_OutsideHidden'), 'out');
});

test('AjaxMethod on a page that does not derive from the AJAX page class ends in the error that Render throws', async () => {
  const { status, body } = await get('tests/AjaxOnPlainPage.aspx');
  assert.strictEqual(status, 500);
  assert.ok(body.includes('Your page class must inherit oboutAJAXPage in order to use the Ajax loading feature.'));

  // an abstract page class between the page and the AJAX page class is passed through
  const derived = await get('tests/AjaxOnAbstractBase.aspx');
  assert.strictEqual(derived.status, 200);
  assert.ok(derived.body.includes('Cities = new oboutCombobox('));
});
