// What the user can do with the client script, in Debian's chromium on the example site.
const { test } = require('node:test');
const assert = require('node:assert');
const { open } = require('./helper');

const visible = (page, id) => page.isVisible('#ob_' + id + 'Container');
const values = async (page, id) => [await page.inputValue('#ob_' + id + 'Textbox'), await page.inputValue('#ob_' + id + 'Hidden')];
const box = (page, selector) => page.locator(selector).boundingBox();

async function pick(page, id, index) {
  await page.click('#ob_' + id + 'ButtonDown');
  await page.click('#ob_' + id + 'Option' + index);
}

test('at start the textbox and the hidden field hold what the constructor got; Expanded opens the list', async () => {
  const layout = await open('Layout.aspx');
  assert.deepStrictEqual(await values(layout, 'Seasons'), ['Summer', 'su']);
  const client = await open('Client.aspx');
  assert.ok(await visible(client, 'Wide'));
  assert.ok(!(await visible(client, 'Colors')));
});

test('the buttons open the list under the textbox and close it, with hover styles and client events', async () => {
  const page = await open('Client.aspx');
  const wideTop = await box(page, '#ob_WideTopContainer'), wide = await box(page, '#ob_WideContainer');
  assert.ok(Math.abs(wide.x + wide.width - (wideTop.x + wideTop.width)) <= 1, JSON.stringify([wideTop, wide]));
  await page.hover('#ob_ColorsButtonDown');
  const overUrl = (await page.content()).match(/"ob_ColorsButtonUp", "([^"]+)"/)[1].replace(/&amp;/g, '&');
  assert.ok((await page.getAttribute('#ob_ColorsButtonDown', 'src')).endsWith(overUrl));
  assert.strictEqual(await page.getAttribute('#ob_ColorsButtonDown', 'class'), 'ob_cbButtonOver');
  await page.click('#ob_ColorsButtonDown');
  assert.ok(await visible(page, 'Colors'));
  assert.ok(!(await page.isVisible('#ob_ColorsButtonDown')));
  const top = await box(page, '#ob_ColorsTopContainer'), list = await box(page, '#ob_ColorsContainer');
  assert.ok(Math.abs(list.y - (top.y + top.height)) <= 1 && Math.abs(list.x - top.x) <= 1, JSON.stringify([top, list]));
  await page.hover('#ob_ColorsOption1');
  assert.strictEqual(await page.getAttribute('#ob_ColorsOption1', 'class'), 'ob_cbOptionOver');
  await page.click('#ob_ColorsButtonUp');
  assert.ok(!(await visible(page, 'Colors')));
  assert.strictEqual(await page.textContent('#log'), 'open;close;');

});

test('a click on an option chooses it and closes the list; a click elsewhere closes it', async () => {
  const page = await open('Client.aspx');
  await pick(page, 'Colors', 1);
  assert.deepStrictEqual(await values(page, 'Colors'), ['Green', 'g']);
  assert.ok(!(await visible(page, 'Colors')));
  assert.strictEqual(await page.textContent('#log'), 'open;change;close;');
  await page.click('#ob_ColorsButtonDown');
  await page.click('h1, p');
  assert.ok(!(await visible(page, 'Colors')));
});

test('typing suggests the first option in alphabetical order and completes the textbox; Textbox mode opens on suggestions', async () => {
  const page = await open('Client.aspx');
  await page.click('#ob_ColorsTextbox');
  await page.keyboard.type('b');
  assert.deepStrictEqual(await page.$eval('#ob_ColorsTextbox', (t) => [t.value, t.selectionStart, t.selectionEnd]), ['Black', 1, 5]);
  assert.strictEqual(await page.getAttribute('#ob_ColorsOption3', 'class'), 'ob_cbOptionOver');
  assert.strictEqual(await page.textContent('#log'), 'key;');

  assert.ok(!(await page.isVisible('#ob_TypedButtonDown')));
  await page.click('#ob_TypedTextbox');
  await page.keyboard.type('at');
  assert.ok(await visible(page, 'Typed'));
  assert.strictEqual(await page.inputValue('#ob_TypedTextbox'), 'Athens');
});

test('Enter, Tab and leaving the textbox choose the typed option, go back to the last choice, or keep free text', async () => {
  const page = await open('Client.aspx');
  await page.click('#ob_ColorsTextbox');
  await page.keyboard.type('green');
  await page.keyboard.press('Enter');
  assert.deepStrictEqual(await values(page, 'Colors'), ['Green', 'g']);
  await page.keyboard.type('zz');
  await page.keyboard.press('Tab');
  assert.deepStrictEqual(await values(page, 'Colors'), ['Green', 'g']);

  await page.click('#ob_FreeTextbox');
  await page.keyboard.type('Paris');
  await page.click('#log');
  assert.deepStrictEqual(await values(page, 'Free'), ['Paris', '']);

  await page.click('#ob_CheckedTextbox');
  await page.keyboard.type('x');
  assert.deepStrictEqual(await values(page, 'Checked'), ['', '']);
  await page.keyboard.type('a');
  assert.deepStrictEqual(await values(page, 'Checked'), ['Amsterdam', 'ams']);
});

test('ReadOnly allows picking but not typing; a disabled combobox neither opens nor changes', async () => {
  const page = await open('Client.aspx');
  await page.click('#ob_FixedTextbox');
  await page.keyboard.type('Yes');
  assert.deepStrictEqual(await values(page, 'Fixed'), ['', '']);
  await pick(page, 'Fixed', 1);
  assert.deepStrictEqual(await values(page, 'Fixed'), ['No', 'n']);

  await page.click('#ob_OffButtonDown');
  assert.ok(!(await visible(page, 'Off')));
  assert.ok(await page.isDisabled('#ob_OffTextbox'));
});

test('AutoPostbackEnable posts a change back and the server raises Change', async () => {
  const page = await open('Default.aspx');
  await Promise.all([page.waitForNavigation(), pick(page, 'Fruits', 2)]);
  assert.strictEqual(await page.textContent('#Changed'), 'Fruits changed to Lime (lime), index 2');
  assert.deepStrictEqual(await values(page, 'Fruits'), ['Lime', 'lime']);
});

test('options with numeric and shared values are each picked with their own text and value', async () => {
  const page = await open('Client.aspx');
  for (const [index, expected] of [[0, ['Apple', '10']], [1, ['Banana', '2']], [2, ['Cherry', '1']], [3, ['Damson', '2']]]) {
    await pick(page, 'Numbers', index);
    assert.deepStrictEqual(await values(page, 'Numbers'), expected);
  }
});
